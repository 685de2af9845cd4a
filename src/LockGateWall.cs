/*
 * Passes unlock and reset on to every LockGateWallContainer in the array. Pressing T unlocks and
 * pressing Y resets.
 */
using UnityEngine;

public class LockGateWall : MonoBehaviour {

	[SerializeField] private LockGateWallContainer[] _lockGateWallContainer;
	[SerializeField] private Transform _wallContainer;

	void Update () {
		if( Input.GetKeyDown("t") ){
			Unlock();
		}
		if( Input.GetKeyDown("y") ){
			Reset();
		}
	}
	
	public void Unlock () {
		for ( int i = 0; i < _lockGateWallContainer.Length; i++ ) {
			// Unlock is a coroutine, so it runs on each container's own MonoBehaviour and stops if
			// that object is deactivated or destroyed.
			_lockGateWallContainer[i].StartCoroutine(_lockGateWallContainer[i].Unlock());
		}
	}

	public void Reset () {
		for ( int i = 0; i < _lockGateWallContainer.Length; i++ ) {
			_lockGateWallContainer[i].ResetPos();
		}
	}
	
}
