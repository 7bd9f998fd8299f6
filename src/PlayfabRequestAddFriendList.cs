/*
 * JSON shape of a player's stored friend-request list; FriendList starts empty when constructed
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayfabRequestAddFriendList
{
	public List<PlayfabRequestAddFriendInfo> FriendList = new List<PlayfabRequestAddFriendInfo>();
}

public class PlayfabRequestAddFriendInfo
{
	public string PlayFabId { get; set; }

	public string DisplayName { get; set; }
}
