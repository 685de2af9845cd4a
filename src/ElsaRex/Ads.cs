/*
 * Connects the shared ad system's preloader requests to a preloader object in the scene. The ad
 * system is created on first use and kept in a static field, so every Ads component and caller
 * shares it. The show and hide handlers swap their subscriptions, so only one of them listens at a
 * time and a single preloader instance lives between a show and the next hide.
 */
using System;
using UnityEngine;

using AdSystemType = ElsaRex.Ads.AdSystem.Type;
using AdSystemResponse = ElsaRex.Ads.AdSystem.Response;

namespace ElsaRex {
    namespace Ads {
        public class Ads : MonoBehaviour {
            public bool debug;
            public UnityEngine.UI.Text debugField;
            private static AdSystem _system;
            private GameObject _preloaderPrefab = null, _preloader = null;

            public void Awake() {
                GetSystem().SetDebug(debug, debugField);
                _system.onShowPreloader += ShowPreloader;
            }

            public void OnDestroy() {
                _system.onShowPreloader -= ShowPreloader;
                _system.onHidePreloader -= HidePreloader;
            }

            /// <summary>
            /// Gets the main ad system instance. This is access point for showing interstitials or rewarded
            /// video ads.
            /// </summary>
            /// <returns>Current ad sdk implementation</returns>
            public static AdSystem GetSystem() {
                // Created on the first call and reused afterwards; Awake calls this before it
                // touches _system.
                if (_system == null) {
                    _system = new AdSystemFyber();
                }
                return _system;
            }

            private void ShowPreloader() {
                if (_preloaderPrefab == null) {
                    _preloaderPrefab = Resources.Load("preloader", typeof (GameObject)) as GameObject;
                }
                // Once the hide handler takes over, a second show request before a hide creates no
                // second preloader.
                _system.onHidePreloader += HidePreloader;
                _system.onShowPreloader -= ShowPreloader;

                _preloader = Instantiate(_preloaderPrefab);
            }

            private void HidePreloader() {
                _system.onHidePreloader -= HidePreloader;
                _system.onShowPreloader += ShowPreloader;

                Destroy(_preloader);
                _preloader = null;
            }

        }
    }
}
