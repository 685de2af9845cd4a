/*
 * Looks up a camera by name and remembers the result per name in a static Hashtable, so repeat
 * lookups skip the scan. The scan covers Camera.allCameras, which lists only enabled cameras. When
 * a remembered camera has been destroyed, its entry is dropped and the name is scanned again.
 */
using UnityEngine;
using System.Collections;

public class CameraUtils {

  private static Hashtable _cache = new Hashtable();

  public static Camera findCameraByName (string cameraName) {
    Camera camera = getCachedCamera(cameraName);
    if ( camera != null ) {
      return camera;
    }
    return getCamera(cameraName);
  }

  private static Camera getCamera (string cameraName) {
    Camera[] cameras = Camera.allCameras;
    int i;
    int c = cameras.Length;

    Camera camTmp = null;
    Camera camTarget = null;
    for ( i = 0; i < c; i++ ) {
      camTmp = cameras[i];
      // The first camera with the name wins. If none matches, camTarget stays null.
      if ( camTmp.name == cameraName ) {
        camTarget = camTmp;
        break;
      }
    }

    // A null result is stored as well. getCachedCamera treats it like a destroyed camera, so the
    // next lookup scans again.
    _cache[cameraName] = camTarget;
    return camTarget;
  }

  private static Camera getCachedCamera (string cameraName) {
    if ( _cache.Contains(cameraName) ) {
      Camera cachedCam = _cache[cameraName] as Camera;
      // the camera was deleted
      if ( cachedCam == null ) {
        _cache.Remove(cameraName);
      }
      else {
        return cachedCam;
      }
    }
    return null;
  }
}
