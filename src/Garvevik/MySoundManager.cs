/*
 * Keeps a single sound-manager object alive across scene loads and controls whether its own
 * AudioListener is on. Awake removes any extra copy, then keeps the surviving one and turns its
 * listener off. CheckAudioListener turns that listener on only when at most one listener in the
 * scene is enabled.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Garvevik {
    public class MySoundManager : SingletonMonoBehaviour<MySoundManager> {
        public static bool doesPlayerSetMute = false;
        public AudioListener audioListener;
        private static bool isMannerMode;
        public static bool IsMannerMode {
            get { return isMannerMode; }
        }

        public void Awake() {
            // Any copy other than the shared Instance destroys its whole GameObject and returns
            // early, so only one manager runs SetAudio and is kept across loads.
            if (this != Instance) {
                Destroy(this.gameObject);
                return;
            }

            SetAudio();

            DontDestroyOnLoad(this.gameObject);
            // The listener starts disabled, so audioListener must be assigned before Awake runs.
            audioListener.enabled = false;
        }

        void OnApplicationPause(bool pauseStatus) {
        }

        static void CheckAudioListener() {
            bool flag = true;
            AudioListener[] audioListenerArray = FindObjectsOfType<AudioListener>();
            if (audioListenerArray.Length > 1) {
                int enabledCount = 0;
                foreach (AudioListener listener in audioListenerArray) {
                    if (listener.enabled) {
                        enabledCount++;
                    }
                }
                // The count includes this manager's own listener. If it is off and one camera
                // listener is on, the count is 1 and it is switched on. If both are on, the count
                // is 2 and it is switched off.
                if (enabledCount > 1) {
                    flag = false;
                }
            }

            if (MySoundManager.Instance.audioListener != null) {
                MySoundManager.Instance.audioListener.enabled = flag;
            }
        }

        private void SetAudio() {

        }
    }
}
