/*
 * Scene component that only advances BaseProp once per frame, without the ticker or UI updates
 * that GameScene runs.
 */
using UnityEngine;
using ui.x.prop;

namespace ui.scene
{
    public sealed class XScene : MonoBehaviour
    {
        private void Start()
        {
            
        }

        public void Update()
        {
            BaseProp.Tick();
        }
    }
}
