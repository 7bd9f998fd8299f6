/*
 * Anchors the widget's top edge to the game camera's transform with zero absolute offset.
 */
using UnityEngine;

public class wall_top_item : MonoBehaviour
{
    public UIWidget widget;

    public void UpdateAnchor()
    {

        widget.topAnchor.target = GameManager.Instance.camera_game.transform;
        widget.topAnchor.absolute = 0;
    }
}
