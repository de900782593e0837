/*
 * Keeps one Global component reachable through Instance. The first component to run Init claims
 * the slot, and any later copy destroys its own game object.
 */
using UnityEngine;
using ui.scene;
using ui.x.support;

namespace ui.scene
{
    public class Global : MonoBehaviour
    {

        public static Global Instance {
            get { return instance; }
        }

        private static Global instance;

        private void Awake() {
            Init();
        }

        public void Init() {
            if (instance == null) {
                instance = this;
            } else if (instance != this) {
                Destroy (gameObject);
            }
        }
    }
}
