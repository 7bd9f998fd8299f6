using UnityEngine;

/// <summary>
/// Base of the popups GameManager finds by object name and keeps in its open list.
/// </summary>
public class PopupBase : MonoBehaviour
{
	public bool isOverlap = false;
	public bool isLock = false;

	public bool isActive
	{
		get
		{
			return gameObject.activeInHierarchy;
		}
	}

	public virtual void Awake()
	{
	}

	public virtual void OnEnable()
	{
	}

	public virtual void Open()
	{
		gameObject.SetActive(true);
		OpenPopup();
	}

	public virtual void OpenPopup()
	{
		KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.PopupOpen);
	}

	public virtual void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Asks GameManager to close this popup and drop it from its open list.
	/// </summary>
	public void ClosePopup()
	{
		EventManager.Broadcast<PopupBase>(GameManager.EVENT.POPUP_CLOSE, this);
	}
}
