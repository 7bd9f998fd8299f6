/*
 * On Start, anchors the object's UIWidget to the main camera 10 units past each edge and sizes a
 * BoxCollider2D to the widget.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
 UIWidget widget;

 // Use this for initialization
 void Start()
 {
  // 게임 오브젝트에 콜라이더를 붙여준다.
  if (widget == null)
  {
   widget = this.gameObject.GetComponent<UIWidget>();
  }

  if (widget != null)
  {
   widget.SetAnchor(Camera.main.gameObject, -10, -10, 10, 10);
   // AddMissingComponent reuses an existing BoxCollider2D rather than adding another.
   BoxCollider2D boxCollider = NGUITools.AddMissingComponent<BoxCollider2D>(this.gameObject);
   boxCollider.size = new Vector2(widget.width, widget.height);
  }
 }
}
