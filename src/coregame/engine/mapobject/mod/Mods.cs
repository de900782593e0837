/*
 * Holds an object's optional bubble; DecCooldowns counts its cooldown down by one and removes the
 * bubble once the count hits zero.
 */
namespace coregame.engine.mapobject.mod
{
    public class Mods
    {
        public MBubble Bubble;

        public void DecCooldowns()
        {
            if (Bubble != null)
            {
                Bubble.CoolDown--;
                if (Bubble.CoolDown == 0) Bubble = null;
            }
        }
    }
}
