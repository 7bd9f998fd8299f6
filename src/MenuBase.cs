/*
 * Base for menus whose open state is simply their GameObject's active flag; subclasses may
 * override Open and Close.
 */
using UnityEngine;

public class MenuBase : MonoBehaviour
{
	public bool isActive
	{
		get
		{
			return gameObject.activeInHierarchy;
		}
	}

	public virtual void Open()
	{
		gameObject.SetActive(true);
	}

	public virtual void Close()
	{
		gameObject.SetActive(false);
	}
}
