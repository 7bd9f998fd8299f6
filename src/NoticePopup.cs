/*
 * Shows one modal notice at a time and queues the rest. Open wraps a type and message in a
 * NoticeInfo and appends it, calling Show only when nothing is active. Show takes the head of the
 * queue, sets the label and buttons, and enables the panel a frame later, optionally over a blur.
 * A click runs the matching callback on that NoticeInfo. A frame later, Close hides the panel or
 * shows the next queued notice. Escape acts as Yes on Confirm and No on YesOrNo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 팝업 주의
/// </summary>
public class NoticePopup : MonoBehaviour
{
	public enum TYPE
	{
		YesOrNo,
		Confirm,
	}

	private NoticeInfo noticeInfo;
	public GameObject panel;
	public GameObject buttonYes;
	public GameObject buttonNo;
	public GameObject buttonOk;
	public UILabel lb_text;

	private bool is_active;
	public bool is_blur = false;
	private UITexture ui_tex;
	private Wall wall;
	private List<NoticeInfo> queueList = new List<NoticeInfo>();

	private static NoticePopup instance = null;
	public TYPE type
	{
		get;
		set;
	}
	public string msg
	{
		get;
		set;
	}
	public bool timeStop
	{
		get;
		set;
	}

	/// <summary>
	/// 팝업이 켜져있는가
	/// </summary>
	static public bool IsActive
	{
		get {
			if (instance == null)
				return false;
			return instance.is_active;
		}
	}

	public static NoticePopup Instance
	{
		get { return instance; }
	}

	void OnBlur()
	{
		KiwiDefines.SetTouch(false);

		// The blur texture object is created once under the panel and reused; depth -1000 keeps it
		// behind the popup's widgets.
		if (ui_tex == null) {
			GameObject go = new GameObject();
			go.name = "blur";
			go.transform.parent = panel.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			ui_tex = go.AddMissingComponent<UITexture>();
			ui_tex.depth = -1000;
		}
		ui_tex.SetAnchor(Camera.main.gameObject, 0, 0, 0, 0);

		if (UserData.Instance.is_high_quaility) {
			if(wall != null) wall.gameObject.SetActive(false);
			ui_tex.mainTexture = Kiwi_Camera.Instance.TakeScreenshot(Screen.width, Screen.height);
		} else {
			if(wall != null) wall.gameObject.SetActive(true);
			ui_tex.mainTexture = null;
		}

		ui_tex.gameObject.AddMissingComponent<BoxCollider2D>();
		ui_tex.ResizeCollider();
		// The panel is hidden and re-enabled a frame later by IE_Open, and touch stays off until
		// one more frame, so input during the transition is ignored.
		if (panel != null) panel.SetActive(false);
		if (panel != null) StartCoroutine(IE_Open());
	}

	private IEnumerator IE_Open()
	{
		yield return null;
		if (panel != null) panel.SetActive(true);
		KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.PopupOpen);
		yield return null;
		KiwiDefines.SetTouch(true);
	}

	private void Update()
	{
		if (is_active == false)
			return;
		CheckBackSpace();
	}

	private void CheckBackSpace()
	{
		if (Application.platform == RuntimePlatform.WebGLPlayer)
			return;
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (LoadingUI.isActive)
				return;
			if (type == TYPE.Confirm)
			{
				ClickButton(buttonYes);
			}
			else if (type == TYPE.YesOrNo)
			{
				ClickButton(buttonNo);
			}
		}
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		} else
		{
			return;
		}
		wall = panel.GetComponentInChildren<Wall>(true);
		SetButton();
	}

	void SetButton()
	{
		UIEventListener.Get(buttonYes).onClick = ClickButton;
		UIEventListener.Get(buttonNo).onClick = ClickButton;
		UIEventListener.Get(buttonOk).onClick = ClickButton;
	}

	void ClickButton(GameObject go)
	{
		KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.Button);
		if (go == buttonYes || go == buttonOk)
		{
			if (noticeInfo.YesFunction != null)
				noticeInfo.YesFunction(noticeInfo.yesObj);
		} else if (go == buttonNo)
		{
			if (noticeInfo.NoFunction != null)
				noticeInfo.NoFunction(noticeInfo.noObj);
		}
		// Close waits a frame, so the callback runs while is_active is still true. A notice opened
		// inside the callback is queued, and Close then shows it.
		StartCoroutine(IE_Close());
	}

	public NoticeInfo Open(NoticeInfo queue)
	{
		// Copies only type and msg; the given info's callbacks and objects are dropped, and a new
		// NoticeInfo is returned.
		return Open(queue.type, queue.msg);
	}

	public NoticeInfo Open(TYPE type, string msg)
	{
		NoticeInfo nq = new NoticeInfo();
		nq.type = type;
		nq.msg = msg;
		queueList.Add(nq);
		if (is_active == false)
		{
			Show();
		}
		// Callbacks are read from this object only at click time, so callers can set YesFunction
		// or NoFunction after Open returns.
		return nq;
	}

	void Show()
	{
		is_active = true;
		noticeInfo = queueList[0];
		queueList.Remove(noticeInfo);
		type = noticeInfo.type;
		msg = noticeInfo.msg;
		lb_text.color = Color.white;
		lb_text.text = msg;
		ActiveButton();
		StartCoroutine(IE_Show());
	}

	IEnumerator IE_Show()
	{
		yield return null;
		panel.SetActive(true);
		if (is_blur)
		{
			OnBlur();
		}
		else {
			KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.PopupOpen);
		}
	}

	IEnumerator IE_Close()
	{
		yield return null;
		Close();
	}


	public void Close()
	{
		// Cleared first; Show sets it again when the queue still holds a notice.
		is_active = false;
		if (queueList.Count == 0)
		{
			panel.SetActive(false);
		}
		else
		{
			Show();
		}
	}

	void ActiveButton()
	{
		buttonYes.SetActive(type == TYPE.YesOrNo);
		buttonNo.SetActive(type == TYPE.YesOrNo);
		buttonOk.SetActive(type == TYPE.Confirm);
	}
}
public class NoticeInfo
{

	public NoticePopup.TYPE type
	{
		get;
		set;
	}
	public string msg
	{
		get;
		set;
	}
	public Action<object> YesFunction;
	public Action<object> NoFunction;
	public object yesObj, noObj;
}
