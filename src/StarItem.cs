/*
 * Gives a star a random sprite. Random.Range(0, 5) on ints yields 0 to 4, so star02 is picked one
 * time in five.
 */
using UnityEngine;

public class StarItem : MonoBehaviour
{
    public UISprite img;

    public void RandomItem()
    {
        int random = Random.Range(0, 5);

        if (random == 0)
            img.spriteName = "spacecorgi_star02";
        else
            img.spriteName = "spacecorgi_star01";

        img.depth= GameConfig.depth_star;
        img.MakePixelPerfect();
    }
}
