// Stand-in for the NGUI asset: widgets (UIWidget, UISprite, UILabel, UITexture), panels, draw calls and small UI parts; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;
		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public Color color = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;
	public bool autoResizeBoxCollider;
	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	UIDrawCall mDrawCall;

	public int width
	{
		get { return mWidth; }
		set { if (mWidth != value) { mWidth = value; OnResize(); } }
	}

	public int height
	{
		get { return mHeight; }
		set { if (mHeight != value) { mHeight = value; OnResize(); } }
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	void OnResize()
	{
		if (autoResizeBoxCollider) ResizeCollider();
	}

	protected virtual void Start()
	{
		if (autoResizeBoxCollider) ResizeCollider();
	}

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		SetPoint(leftAnchor, t, 0f, left);
		SetPoint(bottomAnchor, t, 0f, bottom);
		SetPoint(rightAnchor, t, 1f, right);
		SetPoint(topAnchor, t, 1f, top);
	}

	static void SetPoint(AnchorPoint p, Transform t, float relative, int absolute)
	{
		p.target = t;
		p.relative = relative;
		p.absolute = absolute;
	}

	// One draw call per distinct depth among the panel's widgets, queued from startingRenderQueue.
	public UIDrawCall drawCall
	{
		get
		{
			UIPanel panel = GetComponentInParent<UIPanel>();
			if (panel == null) return null;
			List<int> depths = new List<int>();
			foreach (UIWidget w in panel.GetComponentsInChildren<UIWidget>())
				if (!depths.Contains(w.depth)) depths.Add(w.depth);
			depths.Sort();
			if (mDrawCall == null) mDrawCall = new UIDrawCall();
			mDrawCall.renderQueue = panel.startingRenderQueue + Math.Max(0, depths.IndexOf(depth));
			return mDrawCall;
		}
	}

	// Fits the BoxCollider2D to the widget rect, which lies around the transform by its pivot.
	public void ResizeCollider()
	{
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		if (box == null) return;
		int p = (int)pivot;
		float x = p % 3 == 0 ? 0.5f : (p % 3 == 2 ? -0.5f : 0f);
		float y = p / 3 == 0 ? -0.5f : (p / 3 == 2 ? 0.5f : 0f);
		box.size = new Vector2(mWidth, mHeight);
		box.offset = new Vector2(x * mWidth, y * mHeight);
	}

	// No sprite art or font here, so the size stays as it is.
	public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public int startingRenderQueue = 3000;
}

public class UIDrawCall
{
	public int renderQueue;
}

public class UIRoot : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
	public int framesPerSecond = 30;
}

// Moves its object by pixelOffset from where it stood when it first ran, then turns itself off.
public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset;
	bool mHasBase;
	Vector3 mBase;

	void Update()
	{
		if (!mHasBase) { mHasBase = true; mBase = transform.localPosition; }
		transform.localPosition = new Vector3(mBase.x + pixelOffset.x, mBase.y + pixelOffset.y, mBase.z);
		enabled = false;
	}
}
