/*
 * Holds a text key and a remaining cooldown count for one bubble modifier.
 */
namespace coregame.engine.mapobject.mod
{
    public class MBubble
    {
        public string TextKey;
        public int CoolDown;

        public MBubble(string textKey, int coolDown)
        {
            TextKey = textKey;
            CoolDown = coolDown;
        }
    }
}
