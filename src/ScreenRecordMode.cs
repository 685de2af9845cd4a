/*
 * A static flag, false by default, read through IsOn. ObjectivesHUD deactivates itself when the
 * flag is on.
 */
using UnityEngine;

public class ScreenRecordMode : MonoBehaviour {

	private static bool _isOn = false;

	public static bool IsOn () {
		return _isOn;
	}

}
