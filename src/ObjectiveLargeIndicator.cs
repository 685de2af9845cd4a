/*
 * Controls the large objective graphic. Awake collects the child DrawLineAnimated components and a
 * descendant named objectives_disc_broken. The public methods start or stop the particles, line
 * animations and explosion. onAnimationComplete re-raises onComplete, which ObjectiveVisualLarge
 * listens to in order to end its sequence.
 */
using UnityEngine;

public class ObjectiveLargeIndicator : MonoBehaviour {

	public MeshRenderer background;
	public ParticleSystem constantParticles;
	public ParticleSystem burstParticles;
	public Explode explosion;
	
	private DrawLineAnimated[] _animatedDrawLines;
	private Transform _explosionShell;
	public delegate void AniEvent ();
	public event AniEvent onComplete;

	public void Awake () {
		_animatedDrawLines = GetComponentsInChildren<DrawLineAnimated>();
		// The shell is found once here. removeExplosionShell only deactivates it, so calling it
		// twice does no harm.
		_explosionShell = transform.FindRecursive("objectives_disc_broken");
	}

	public void onAnimationComplete () {
		if ( onComplete != null ) {
			onComplete();
		}
	}

	public void StopLineAnimation () {
		foreach ( DrawLineAnimated drawLine in _animatedDrawLines ) {
			drawLine.StopAnimation();
		}
	}

	public void EmitParticles () {
		burstParticles.Play();
		constantParticles.Play();
	}

	public void Explode () {
		explosion.Kaboom();
	}

	public void removeExplosionShell () {
		_explosionShell.gameObject.SetActive(false);
	}

	/// <summary>
	/// Stop leaves particles already emitted to finish; the burst system is not stopped.
	/// </summary>
	public void Hide () {
		constantParticles.Stop();
		removeExplosionShell();
	}
}
