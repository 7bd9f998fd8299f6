using UnityEngine;

/// <summary>
/// Shows the saved coin count on this object's label, at Start and on every UPDATE.
/// </summary>
public class CoinUI : MonoBehaviour
{
	public enum EVENT
	{
		UPDATE
	}

	void Awake()
	{
		EventManager.AddListener(EVENT.UPDATE, UpdateCoin);
	}

	void Start()
	{
		UpdateCoin();
	}

	void UpdateCoin()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.text = UserData.Instance.coin.ToString();
	}
}
