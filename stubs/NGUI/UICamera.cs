// Stand-in for the NGUI asset: UICamera event sending, UIEventListener, NGUITools and NGUIMath helpers.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static UICamera current;
	public bool useTouch = true;
	public bool useMouse = true;
	public float touchClickThreshold = 40f;
	public float touchDragThreshold = 40f;

	void Awake()
	{
		if (current == null) current = this;
	}

	// How a press or click reaches an object: nothing gets through while touch and mouse are both off.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (current == null || (!current.useTouch && !current.useMouse)) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go)
	{
		return NGUITools.AddMissingComponent<UIEventListener>(go);
	}
}

public static class NGUITools
{
	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}
}

public static class NGUIMath
{
	// 0xRRGGBBAA to a Color.
	public static Color HexToColor(uint val)
	{
		return new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
	}
}
