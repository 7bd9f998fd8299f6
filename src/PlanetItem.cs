/*
 * Picks a planet sprite from its kind and index. The index follows a literal 0, so index 3 gives
 * planet03, or planet03-1 for FAR.
 */
using UnityEngine;

public class PlanetItem : MonoBehaviour
{
    public enum KIND
    {
        FAR,
        NEAR
    }

    public UISprite img;

    public void SetItem(KIND kind, int index)
    {
        switch(kind)
        {
            case KIND.FAR:
                img.spriteName = string.Format("spacecorgi_planet0{0}-1", index);

                img.depth = GameConfig.depth_planet_far;
                img.MakePixelPerfect();
                // Written after MakePixelPerfect, so the doubled far-planet scale is the last
                // scale set.
                img.transform.localScale = VectorUtil.scale2D(2);
                break;

            case KIND.NEAR:
                img.spriteName = string.Format("spacecorgi_planet0{0}", index);
                
                img.depth = GameConfig.depth_planet_near;
                img.MakePixelPerfect();
                break;
        }
    }
}
