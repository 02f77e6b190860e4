/*
 * Loads all sprites under sprites/Spider/cards once into a static array; faces are found by
 * parsing the fotogram as an index, and the back is index 52.
 */
using UnityEngine;

namespace spider
{
    static public class CCardSpritesheet
    {
        static Sprite[] aCardSprite = Resources.LoadAll<Sprite>("sprites/Spider/cards");

        public static Sprite getCardSprite(string szFotogram)
        {
            return aCardSprite[int.Parse(szFotogram)];
        }

        public static Sprite getCardBackSprite()
        {
            return aCardSprite[52];
        }
    }
}
