/*
 * Sets the sprite to the kind's name plus _fly_2, then resizes it to the sprite's pixel size.
 */
using UnityEngine;

public class GuideUI : MonoBehaviour
{
    public UISprite spr_char;
   
    public void SetKind(CharBody.KIND kind)
    {
        spr_char.spriteName = string.Format("{0}_fly_2", kind.ToString());
        spr_char.MakePixelPerfect();
    }
}
