/*
 * Tests for animated level parts and small helpers: gate unlocking, lock line swing, the power ray
 * sequence, persistent timers kept in PlayerPrefs, camera lookup by name, per-frame mesh tint and
 * the UI punch animation. Most tests load level1, then step time with waits or single Host.Frame
 * calls and sample transforms along the way.
 */
using UnityEngine;
using Xunit;

public class PartTests : Play {
	[Fact]
	public void GateKeysUnlockAlongTheCurveAfterTheDelayAndPutBack () {
		// The piece starts at x = 3, is between 0.5 and 2.5 after 1 s, and grows past 1.2 scale by
		// 2.5 s. Key y restores its position and scale.
		Do("load level1", "key t");
		Transform piece = Host.Find("gate-piece-02").transform;
		Assert.Equal(3f, piece.localPosition.x);
		Do("wait 1");
		Assert.InRange(piece.localPosition.x, 0.5f, 2.5f);
		Do("wait 1.5");
		Assert.True(piece.localScale.x > 1.2f);
		Do("key y");
		Assert.Equal(new Vector3(3, 0, 0), piece.localPosition);
		Assert.Equal(Vector3.one, piece.localScale);
	}

	[Fact]
	public void LockLinesSwingWithinTheirAmountAndHideShrinks () {
		Do("load level1");
		Transform line = Host.Find("lock-line-1").transform;
		float max = 0;
		// Samples the z angle over 150 frames, and its peak must lie between 10 and 15.
		for ( int i = 0; i < 150; i++ ) {
			Host.Frame();
			max = Mathf.Max(max, Mathf.Abs(line.localEulerAngles.z));
		}
		Assert.InRange(max, 10f, 15f);
		line.GetComponent<LockLine>().Hide();
		Do("wait 0.3");
		Assert.Equal(0f, line.localScale.y);
	}

	[Fact]
	public void PowerRayShakesScalesRaisesDoneBurstsAndSwitchesOff () {
		Do("load level1");
		PowerUpRay ray = Host.Find("power-ray").GetComponent<PowerUpRay>();
		Transform cam = Host.Find("camera-ui").transform;
		bool done = false;
		ray.onAnimationDone += () => done = true;
		// At the start the camera is shaking and emission is on. After 3 s the done event has
		// fired, 50 late particles have burst, and the ray, its emission and the camera shake are
		// all off.
		Assert.True(cam.localPosition != Vector3.zero);
		Assert.True(ray.particleSystem[0].enableEmission);
		Do("wait 0.5");
		Assert.InRange(ray.rayContainer.localScale.x, 0.5f, 1f);
		Do("wait 2.5");
		Assert.True(done);
		Assert.Equal(50, ray.lateParticleSystem.emitted);
		Assert.False(ray.gameObject.activeSelf);
		Assert.False(ray.particleSystem[0].enableEmission);
		Assert.Equal(Vector3.zero, cam.localPosition);
	}

	[Fact]
	public void PersistentTimersCountFromTheirKeptStartUntilReset () {
		Assert.Equal(0, PersitantTimers.getPassedSeconds("t"));
		// Storing a UTC time 90 s back before startCounter makes the counter run from that kept
		// start. The 89–91 range allows for rounding.
		PlayerPrefs.SetString("t", System.DateTime.UtcNow.AddSeconds(-90).ToString());
		PersitantTimers.startCounter("t");
		Assert.InRange(PersitantTimers.getPassedSeconds("t"), 89, 91);
		PersitantTimers.resetCounter("t");
		Assert.Equal(0, PersitantTimers.getPassedSeconds("t"));
	}

	[Fact]
	public void CameraLookupFindsEnabledCamerasAndDropsDestroyedOnes () {
		Do("load level1");
		Camera ui = Host.Find("camera-ui").GetComponent<Camera>();
		Assert.Same(ui, Host.Find("quests-hud").GetComponent<Canvas>().worldCamera);
		// Destroy takes effect only at the end of the frame, so Host.Frame runs before the lookup.
		// A disabled camera with the same name is not returned.
		Object.Destroy(ui.gameObject);
		Camera other = new GameObject("camera-ui").AddComponent<Camera>();
		other.enabled = false;
		Host.Frame();
		Assert.Null(CameraUtils.findCameraByName("camera-ui"));
		other.enabled = true;
		Assert.Same(other, CameraUtils.findCameraByName("camera-ui"));
	}

	[Fact]
	public void TintedMeshTakesItsTintEveryFrame () {
		Do("load level1");
		MeshMaterialColor mesh = Host.Find("tinted-mesh").GetComponent<MeshMaterialColor>();
		// The tint (1, 0.5, 0, 1) is applied on load, and a new tintColor shows after one frame.
		Assert.Equal(new Color(1, 0.5f, 0, 1), mesh.GetComponent<Renderer>().material.color);
		mesh.tintColor = new Color(0, 1, 0, 1);
		Host.Frame();
		Assert.Equal(mesh.tintColor, mesh.GetComponent<Renderer>().material.color);
	}

	/// Punches from Update, where an old punch left running would still write after the new one.
	class PunchInUpdate : MonoBehaviour {
		void Update () {
			GetComponent<UIClickAnimation>().doPunchScaleAnimation();
			// Removing itself makes this punch exactly once.
			Destroy(this);
		}
	}

	[Fact]
	public void SecondPunchReplacesTheFirstAndEndsAtRest () {
		GameObject energy = Host.Find("hud-energy");
		// The first punch, started by a pointer-up, passes 1.1 scale at 0.2 s. A second punch
		// started in the next frame resets scale to one, rises again and ends at rest 0.3 s later.
		Host.PointerUp(energy);
		Do("wait 0.2");
		Assert.True(energy.transform.localScale.x > 1.1f);
		energy.AddComponent<PunchInUpdate>();
		Host.Frame();
		Assert.Equal(Vector3.one, energy.transform.localScale);
		Do("wait 0.15");
		Assert.True(energy.transform.localScale.x > 1.1f);
		Do("wait 0.15");
		Assert.Equal(Vector3.one, energy.transform.localScale);
	}
}
