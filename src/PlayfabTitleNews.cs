/*
 * Data holder for a news item; locale and platform default to Global.
 */
using UnityEngine;

public class PlayfabTitleNews
{
	public int Show = 0;
	public string Locale = "Global";
	public string Platform = "Global";
	public string UserId = string.Empty;
	public string URL = string.Empty;
}
