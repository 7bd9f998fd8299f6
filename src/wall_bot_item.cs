/*
 * Sets the widget's height directly from the value passed in.
 */
using UnityEngine;

public class wall_bot_item : MonoBehaviour
{
    public UIWidget widget;

    public void SetHeight(int height)
    {
        widget.height = height;
    }
}
