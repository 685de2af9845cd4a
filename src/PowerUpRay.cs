using UnityEngine;
using System.Collections;

public class PowerUpRay : MonoBehaviour {

    // Reference to animation curve
    public AnimationCurve animCurve;

    // Ray image
    public SpriteRenderer _spriteRef;

    // Additional particle systems
    public ParticleSystem[] particleSystem;
	public ParticleSystem lateParticleSystem;

    // Ref to ray container (for params per use)
    public Transform rayContainer;

    // Generic dispatcher
    public delegate void PowerUpRayEvent();
    public event PowerUpRayEvent onAnimationDone;

    // Color reference
    private Color _color = Color.white;

    /// <summary>
    /// On enable, ensure reset to defaults
    /// </summary>
    void OnEnable() {
        // Reset to level
        transform.rotation = Quaternion.identity;
        // Begin animation
        StartCoroutine(EmitParticles());
        // Both coroutines run in parallel; emission is switched on for 0.75 s while the ray
        // animates.
        StartCoroutine(Animate());
        // Assumes CameraShake.Instance exists when the ray is enabled.
        CameraShake.Instance.PowerRayShake();
    }

    IEnumerator EmitParticles() {
        for (int i = 0; i < particleSystem.Length; i++) {
            particleSystem[i].enableEmission = true;
        }
        yield return new WaitForSeconds(0.75f);
        for (int i = 0; i < particleSystem.Length; i++) {
            particleSystem[i].enableEmission = false;
        }
    }

    /// <summary>
    /// Animation routine
    /// </summary>
    IEnumerator Animate() {
        // t advances 0.75 per second, so the loop lasts about 1.33 s.
        float t = 0f;
        do {
            // Set alpha +
            _color.a = Mathf.Clamp01(animCurve.Evaluate(t) + 0.4f);
            // Scale
            rayContainer.localScale = new Vector3(animCurve.Evaluate(t), 1f, 1f);
            // Apply alpha
            _spriteRef.color = _color;
            // Progress time
            t += Time.deltaTime * 0.75f;
            // Next
            yield return null;
        } while (t < 1f);
        // Reset and idle
        rayContainer.localScale = Vector3.zero;
        // Dispatch event
        AnimationDone();
        // The burst follows the done event; the object is deactivated 1 s later.
        PowerBurst();
        yield return new WaitForSeconds(1.0f);
        // Deactivating stops the coroutines; re-enabling replays everything from OnEnable.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Emits all 50 particles in a single frame.
    /// </summary>
    void PowerBurst() {
        // Particles
        lateParticleSystem.Emit(50);
    }

    /// <summary>
    /// Animation done.
    /// </summary>
    void AnimationDone() {
        // Dispatch generic event
        if (onAnimationDone != null) {
            onAnimationDone();
        }
    }
}
