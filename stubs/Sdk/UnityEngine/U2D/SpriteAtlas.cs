// Stand-in for UnityEngine.U2D.SpriteAtlas: an empty atlas; no sprite is found in it.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public int spriteCount
        {
            get { return 0; }
        }

        public Sprite GetSprite(string name)
        {
            return null;
        }

        public int GetSprites(Sprite[] sprites)
        {
            return 0;
        }
    }
}
