/*
 * Wraps the PlayFab client API for a Unity game as a MonoBehaviour singleton. Awake registers the
 * first instance and calls Init, which picks the PlayFabLink whose server matches the selected
 * SERVER and sets PlayFabSettings.TitleId from it. Login chooses a login call by server and
 * platform. A successful response sets IsLogin, stores PlayFabId in PlayerPrefs and chains an
 * account-info request. Most Request methods return early unless IsLogin is true, then send one
 * PlayFab call whose handler reports the outcome through EventManager.Broadcast with a
 * RESPONSE_EVENT value, sometimes echoing back the payload object passed as custom data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// Serializable so linkList can be filled in the Unity inspector, one entry per SERVER. Init
/// matches on server, and List.Find returns the first entry if two share a server. secretKey is not
/// read by PlayFabBase.
/// </summary>
[Serializable]
public class PlayFabLink
{
    public PlayFabBase.SERVER server;
    public string titleId = string.Empty;
    public string secretKey = string.Empty;
}

public class PlayFabTime
{
    public double currentTime = 0f;
}

public class PlayFabBase : MonoBehaviour
{
    #region INSTANCE
    /// <summary>
    /// Set only by the first Awake to run, so Instance returns null until then, and later instances
    /// never replace it.
    /// </summary>
    static PlayFabBase instance = null;
    public static PlayFabBase Instance {
        get
        {
            if(instance == null)
            {

            }
            return instance;
        }
    }
    #endregion

    #region ENUM
    /// <summary>
    /// The selected value picks the linkList entry in Init, forces custom-id login in Login when
    /// ALPHA, and prefixes keys in GetKey.
    /// </summary>
    public enum SERVER
    {
        ALPHA,
        BETA,
        REAL 
    }

    /// <summary>
    /// Some events serve both outcomes: Login is broadcast on success and failure, and so is
    /// SetFriendTags. Listeners must check state such as IsLogin to tell them apart, while display
    /// name, coupon and add-friend have separate Success/Fail values.
    /// </summary>
    public enum RESPONSE_EVENT
    {
        Login,
        GetAccountInfo,
        UpdateUserData,
        GetUserData,
        GetUserDataForID,
        UpdatePlayerStatistics,
        GetLeaderBoard,
        GetLeaderBoardAround,
        GetFriendLeaderBoard,
        UpdateDisplayNameSuccess,
        UpdateDisplayNameFail,
        RedeemCouponSuccess,
        RedeemCouponFail,
        GetFriendsList,
        AddFriendSuccess,
        RemoveFriend,
        SetFriendTags,
        AddFriendFail,
        GetTitleNews,
        GetTitleData,
        CloudScript,
        GetContentDownloadUrl,
        GetTime,
    }
    #endregion

    #region VARIABLE PUBLIC
    /// <summary>
    /// Read once by Init during Awake, so it must be set in the inspector before the object awakes;
    /// changing it later does not change TitleId.
    /// </summary>
    public SERVER                   server;
    public List<PlayFabLink>        linkList;
    protected string                LOG_PREFIX = "# PlayFab >> ";
    #endregion

    #region VARIABLE PRIVATE
    /// <summary>
    /// Stays null when linkList is null or has no entry for server, and in that case Init leaves
    /// PlayFabSettings.TitleId untouched.
    /// </summary>
    PlayFabLink                     currentLink;
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Null until ResponseGetAccountInfo runs after a successful login.
    /// </summary>
    public UserAccountInfo accountInfo
    {
        get;
        set;
    }

    /// <summary>
    /// Falls back to UniqueID.GetDeviceID() when no "CustomID" is stored. The getter does not save
    /// the fallback, so it is looked up on every read until the setter is used.
    /// </summary>
    public string CustomId
    {
        get
        {
            return PlayerPrefs.GetString("CustomID",UniqueID.GetDeviceID());
        }
        set
        {
            PlayerPrefs.SetString("CustomID",value);
        }
    }

    /// <summary>
    /// Each read with a signed-in GameCenterManager player re-saves that id. A later read without a
    /// player returns the last saved id, or an empty string if none was ever saved.
    /// </summary>
    public string GameCenterId
    {
        get
        {
            if(GameCenterManager.Player != null)
            {
                PlayerPrefs.SetString("GameCenterId",GameCenterManager.Player.Id);
                return GameCenterManager.Player.Id;
            }
            return PlayerPrefs.GetString("GameCenterId",string.Empty);
        }
    }

    /// <summary>
    /// Same caching as GameCenterId: a live player id is saved on read, otherwise the last saved id
    /// or an empty string is returned.
    /// </summary>
    public string GooglePlayId
    {
        get
        {
            if(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player != null)
            {
                PlayerPrefs.SetString("GooglePlayId",SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.playerId);
                return SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.playerId;
            }
            return PlayerPrefs.GetString("GooglePlayId",string.Empty);
        }
    }

    /// <summary>
    /// True only on Android or iPhone when that platform's live or cached id is non-empty. Every
    /// other platform, the Unity editor included, returns false.
    /// </summary>
    public bool IsPlatformLogin
    {
        get
        {
            switch(Application.platform)
            {
                case RuntimePlatform.Android: return !string.IsNullOrEmpty(GooglePlayId);
                case RuntimePlatform.IPhonePlayer: return !string.IsNullOrEmpty(GameCenterId);
                default:return false;
            }
        }
    }

    /// <summary>
    /// Written on each successful login and not cleared on failure, so it can hold the previous
    /// session's id while IsLogin is false.
    /// </summary>
    public string PlayFabId
    {
        get
        {
            return PlayerPrefs.GetString("PlayFabId",string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("PlayFabId",value);
        }
    }

    /// <summary>
    /// Set before the linkList checks, so a first Init that finds no matching link still counts as
    /// done, and later calls return at once.
    /// </summary>
    protected bool isInit
    {
        get;
        set;
    }

    /// <summary>
    /// Example: server = BETA and linkList holds ALPHA and BETA entries, so currentLink becomes the
    /// BETA entry and TitleId gets its titleId. LogLevel None turns off SDK logging.
    /// </summary>
    public virtual void Init()
    {
        if(isInit) return;
        isInit = true;

        if(linkList == null) return;

        currentLink = linkList.Find(delegate(PlayFabLink PlayFabLink) {
            return PlayFabLink.server == server;
        });

        if(currentLink == null) return;

        PlayFabSettings.TitleId 							= currentLink.titleId;
        PlayFabSettings.LogLevel            				= PlayFabLogLevel.None;
    }

    /// <summary>
    /// Set true by ResponseLogin and false by ResponseLoginError. Nearly every request method
    /// returns silently while it is false.
    /// </summary>
    public bool IsLogin
    {
        get;
        set;
    }

    /// <summary>
    /// Filled from account info and replaced after a successful rename.
    /// RequestUpdateUserTitleDisplayName compares against it to skip unchanged names.
    /// </summary>
    public string display_name
    {
        get;
        set;
    }
    #endregion

    #region AWAKE
    /// <summary>
    /// The first instance wins. A second one returns before DontDestroyOnLoad and Init, so it stays
    /// in the scene unregistered. DontDestroyOnLoad is only called for a root object, because Unity
    /// only keeps root GameObjects across scene loads.
    /// </summary>
    protected virtual void Awake()
    {
        if(instance != null) return;
        instance = this;

        if(gameObject.transform.root == gameObject.transform)
        {
            DontDestroyOnLoad(gameObject);
        }

        Init();
    }
    #endregion

    /// <summary>
    /// When already logged in, this rebroadcasts Login with no network call. Otherwise every path
    /// passes CreateAccount true, so a first login creates the PlayFab account. Example: a BETA
    /// build on Android with no Google Play id logs in by CustomId; with one, that id is sent as
    /// AndroidDeviceId.
    /// </summary>
    public void Login()
    {
        if(IsLogin)
        {
            EventManager.Broadcast(RESPONSE_EVENT.Login);
            return;
        }

        // ALPHA skips the platform logins entirely, so every device logs in by custom id.
        if(server == SERVER.ALPHA)
        {
            RequestLoginWithCustom(CustomId,true);
            return;
        }

        switch(Application.platform)
        {
            case RuntimePlatform.Android: //UNITY_ANDROID
            {
                if(string.IsNullOrEmpty(GooglePlayId))
                {
                    RequestLoginWithCustom(CustomId,true);
                }
                else
                {
                    RequestLoginWithAndroidDeviceID(GooglePlayId,true);
                }
            }
            break;

            case RuntimePlatform.IPhonePlayer:  //UNITY_IPHONE
            {
                if(string.IsNullOrEmpty(GameCenterId))
                {
                    RequestLoginWithCustom(CustomId,true);
                }
                else
                {
                    RequestLoginWithGameCenter(GameCenterId,true);
                }
            }
            break;

            default:
            {
                RequestLoginWithCustom(CustomId,true);
            }
            break;

        }
    }

    /// <summary>
    /// Unlike Login(), this returns with no broadcast when already logged in, so a listener waiting
    /// for Login hears nothing.
    /// </summary>
    public void Login(string custom_id)
    {
        if(IsLogin)
        {
            return;
        }
        RequestLoginWithCustom(custom_id,true);    
    }

    public void LoginOffline(string custom_id)
    {
        if(IsLogin)
        {
            return;
        }
        Login(custom_id);
    }

    /// <summary>
    /// A null or empty id returns without a request or a Login broadcast, so any caller waiting for
    /// the event gets none.
    /// </summary>
    public void RequestLoginWithCustom(string CustomId,bool CreateAccount)
    {
        if(string.IsNullOrEmpty(CustomId)) return;

        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest
            {
                CustomId            = CustomId,
                CreateAccount       = CreateAccount
            }, ResponseLogin,ResponseLoginError);
    }

    public void RequestLinkCustomID(string CustomId)
    {
        if(string.IsNullOrEmpty(CustomId)) return;
        PlayFabClientAPI.LinkCustomID(new LinkCustomIDRequest
            {
                CustomId            = CustomId,
            },ResponseLink,OnError);
    }

    void ResponseLink(LinkCustomIDResult result)
    {
        
    }

    public void RequestLoginWithAndroidDeviceID(string AndroidDeviceId,bool CreateAccount)
    {
        if(string.IsNullOrEmpty(AndroidDeviceId)) return;

        PlayFabClientAPI.LoginWithAndroidDeviceID(new LoginWithAndroidDeviceIDRequest
            {
                AndroidDeviceId     = AndroidDeviceId,
                CreateAccount       = CreateAccount
            }, ResponseLogin,ResponseLoginError);
    }

    /// <summary>
    /// Login() does not call this. Off Android it returns silently, and so does
    /// RequestLoginWithGameCenter off iPhone, so editor calls do nothing.
    /// </summary>
    public void RequestLoginWithGoogleAccount(string AccessToken,bool CreateAccount)
    {
        if(string.IsNullOrEmpty(AccessToken)) return;
        if(Application.platform != RuntimePlatform.Android) return;

        PlayFabClientAPI.LoginWithGoogleAccount(new LoginWithGoogleAccountRequest
            {
                AccessToken     = AccessToken,
                CreateAccount   = CreateAccount
            }, ResponseLogin,ResponseLoginError);
    }

    public void RequestLoginWithGameCenter(string PlayerId,bool CreateAccount)
    {
        if(string.IsNullOrEmpty(PlayerId)) return;
        if(Application.platform != RuntimePlatform.IPhonePlayer) return;

        PlayFabClientAPI.LoginWithGameCenter(new LoginWithGameCenterRequest
            {
                PlayerId        = PlayerId,
                CreateAccount   = CreateAccount
            }, ResponseLogin,ResponseLoginError);
    }

    /// <summary>
    /// IsLogin is set before the broadcast so listeners can issue requests at once. It must also
    /// precede RequestGetAccountInfo, which otherwise returns at its IsLogin check.
    /// </summary>
    void ResponseLogin(LoginResult result) 
    {
        IsLogin         = true;
        PlayFabId       = result.PlayFabId;
        EventManager.Broadcast(RESPONSE_EVENT.Login);
        RequestGetAccountInfo();
    }

    /// <summary>
    /// Broadcasts the same Login event as success, so listeners read IsLogin to know which
    /// happened.
    /// </summary>
    void ResponseLoginError(PlayFabError error)
    {
        IsLogin         = false;
        EventManager.Broadcast(RESPONSE_EVENT.Login);
    }

    //####################################################
    //###########               ACCOUNT           ########
    //####################################################
    public void RequestGetAccountInfo()
    {
        // Called automatically after each successful login; an explicit call before login does
        // nothing.
        if(!IsLogin) return;

        GetAccountInfoRequest request   = new GetAccountInfoRequest();
        PlayFabClientAPI.GetAccountInfo(request,ResponseGetAccountInfo,OnError);
    }

    /// <summary>
    /// accountInfo is stored first because display_name is read from it, and GetAccountInfo is
    /// broadcast only after both are set.
    /// </summary>
    void ResponseGetAccountInfo(GetAccountInfoResult result)
    {
        accountInfo     = result.AccountInfo;
        display_name    = accountInfo.TitleInfo.DisplayName;
        EventManager.Broadcast(RESPONSE_EVENT.GetAccountInfo);
    }

    //####################################################
    //###########               USER DATA         ########
    //####################################################
    public void RequestUpdateUserData(PlayFabUserData data = null)
    {
        if(!IsLogin) return;
        // Null data, an empty key or empty data skips the request with no event. Empty data is
        // rejected here, so blanking a key goes through RequestClearUserData, which skips only the
        // data check.
        if(data == null || string.IsNullOrEmpty(data.key) || string.IsNullOrEmpty(data.data)) return;

        UpdateUserDataRequest request = new UpdateUserDataRequest();

        Dictionary<string,string> userData = new Dictionary<string, string>();
        userData[data.key]              = data.data;
        request.Data                    = userData;
        // Each write sends a single key marked Public. The data object rides along as custom data
        // so ResponseUpdateUserData can broadcast which key was written.
        request.Permission              = UserDataPermission.Public;
        PlayFabClientAPI.UpdateUserData(request,ResponseUpdateUserData,OnError,data);
    }

    public void RequestClearUserData(PlayFabUserData data = null)
    {
        
        if(!IsLogin) return;
        if(data == null || string.IsNullOrEmpty(data.key)) return;

        UpdateUserDataRequest request = new UpdateUserDataRequest();

        Dictionary<string,string> userData = new Dictionary<string, string>();
        // Sends the key with an empty value through the same PlayFab call and handler as an
        // update.
        userData[data.key]              = string.Empty;
        request.Data                    = userData;
        request.Permission              = UserDataPermission.Public;
        PlayFabClientAPI.UpdateUserData(request,ResponseUpdateUserData,OnError,data);
    }

    void ResponseUpdateUserData(UpdateUserDataResult result)
    {
        PlayFabUserData data = new PlayFabUserData();
        // Falls back to a new PlayFabUserData with empty fields when custom data is missing or of
        // another type, so listeners always receive a non-null object. Update and clear share this
        // event, and listeners can only tell them apart by the object's fields, such as cmd.
        if(result.CustomData is PlayFabUserData)
        {
            data = (PlayFabUserData)result.CustomData;
        }
        EventManager.Broadcast(RESPONSE_EVENT.UpdateUserData,data);
    }

    /*
     * Get User
     */
    public void RequestGetUserData(PlayFabUserData data = null)
    {
        if(!IsLogin) return;

        // No PlayFabId or Keys are set, so the request is for the logged-in player. The handler
        // broadcasts the whole result rather than the data object passed as custom data.
        GetUserDataRequest request = new GetUserDataRequest();
        PlayFabClientAPI.GetUserData(request,ResponseGetUserData,OnError,data);
    }

    void ResponseGetUserData(GetUserDataResult result)
    {
        EventManager.Broadcast(RESPONSE_EVENT.GetUserData,result);
    }

    /*
     * Get User Data For ID
     */
    public void RequestGetUserDataForID(string playfab_id,string key)
    {
        if(!IsLogin) return;

        GetUserDataRequest request  = new GetUserDataRequest();
        // Asks for a single key of another player. playfab_id rides along as custom data and
        // returns as the broadcast's string argument, letting listeners match replies when several
        // ids are pending.
        request.PlayFabId           = playfab_id;
        request.Keys                = new List<string>();
        request.Keys.Add(key);
        PlayFabClientAPI.GetUserData(request,ResponseGetUserDataForID,OnError,playfab_id);
    }

    void ResponseGetUserDataForID(GetUserDataResult result)
    {
        // The string cast relies on this handler being used only by RequestGetUserDataForID, which
        // always passes a string.
        EventManager.Broadcast(RESPONSE_EVENT.GetUserDataForID,(string)(result.CustomData),result);
    }

    //####################################################
    //###########               STATISTICS        ########
    //####################################################
    public void RequestUpdatePlayerStatistics(PlayFabPlayerStatistics data)
    {
        if(!IsLogin) return;

        UpdatePlayerStatisticsRequest request       = new UpdatePlayerStatisticsRequest();
        StatisticUpdate statistic                   = new StatisticUpdate();
        // Only key and score are sent. Example: new PlayFabPlayerStatistics("", "HighScore", 120)
        // updates statistic "HighScore" to 120, and id stays local.
        statistic.StatisticName                     = data.key;
        statistic.Value                             = data.score;
        request.Statistics                          = new List<StatisticUpdate>();
        request.Statistics.Add(statistic);
        PlayFabClientAPI.UpdatePlayerStatistics(request,ResponseUpdatePlayerStatistics,OnError,data);
    }

    void ResponseUpdatePlayerStatistics(UpdatePlayerStatisticsResult result)
    {
        // Same fallback as ResponseUpdateUserData: an empty object is broadcast when custom data
        // is not a PlayFabPlayerStatistics.
        PlayFabPlayerStatistics data = new PlayFabPlayerStatistics();
        if(result.CustomData is PlayFabPlayerStatistics)
        {
            data = (PlayFabPlayerStatistics)result.CustomData;
        }
        EventManager.Broadcast(RESPONSE_EVENT.UpdatePlayerStatistics,data);
    }

    //####################################################
    //###########               LEADER BOARD      ########
    //####################################################
    public void RequestGetLeaderboard(string StatisticName, int StartPosition, int MaxResultsCount)
    {
        if(!IsLogin) return;
        GetLeaderboardRequest request   = new GetLeaderboardRequest();
        request.MaxResultsCount         = MaxResultsCount;
        request.StartPosition           = StartPosition;
        request.StatisticName           = StatisticName;
        PlayFabClientAPI.GetLeaderboard(request,ResponseGetLeaderboard,OnError);
    }

    /// <summary>
    /// The base handler broadcasts without the leaderboard, so subclasses override it to read
    /// result.Leaderboard. The around-player, friends list, friend leaderboard, title news and
    /// title data handlers follow the same pattern.
    /// </summary>
    protected virtual void ResponseGetLeaderboard(GetLeaderboardResult result)
    {
        EventManager.Broadcast(RESPONSE_EVENT.GetLeaderBoard);
    }

    public void RequestGetLeaderboardAroundPlayer(string StatisticName, int MaxResultsCount)
    {
        if(!IsLogin) return;

        GetLeaderboardAroundPlayerRequest request   = new GetLeaderboardAroundPlayerRequest();
        request.MaxResultsCount                     = MaxResultsCount;
        request.StatisticName                       = StatisticName;
        PlayFabClientAPI.GetLeaderboardAroundPlayer(request,ResponseGetLeaderboardAroundPlayer,OnError);
    }

    protected virtual void ResponseGetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerResult result)
    {
        EventManager.Broadcast(RESPONSE_EVENT.GetLeaderBoardAround);
    }

    //####################################################
    //###########               CHAR ID           ########
    //####################################################
    public void RequestUpdateUserTitleDisplayName(string DisplayName)
    {
        if(!IsLogin) return;
        // Checks run in order: not logged in, unchanged, empty, and under 3 characters each return
        // with no request and no event. Over 25 characters is cut to the first 25. The unchanged
        // check compares the untruncated input, so resubmitting a 30-character name whose first 25
        // are already stored still sends a request.
        if(display_name == DisplayName) return;
        if(string.IsNullOrEmpty(DisplayName)) return;
        if(DisplayName.Length < 3) return;
        if(DisplayName.Length > 25)
        {
            DisplayName         = DisplayName.Substring(0,25);
        }

        PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest
            {
                DisplayName     = DisplayName
            },ResponseUpdateUserTitleDisplayName,ErrorUpdateUserTitleDisplayName);
    }

    void ResponseUpdateUserTitleDisplayName(UpdateUserTitleDisplayNameResult result)
    {
        // Stores the name returned by the server rather than the submitted string.
        display_name        = result.DisplayName;
        EventManager.Broadcast(RESPONSE_EVENT.UpdateDisplayNameSuccess);
    }

    void ErrorUpdateUserTitleDisplayName(PlayFabError error)
    {
       EventManager.Broadcast(RESPONSE_EVENT.UpdateDisplayNameFail);
    }

    //####################################################
    //###########               FRIEND            ########
    //####################################################
    public void RequestAddFriend(string playfabId)
    {
        if(!IsLogin) return;

        // Failure goes to ErrorResponseAddFriend, not OnError, so listeners get AddFriendFail.
        PlayFabClientAPI.AddFriend(new AddFriendRequest
            {
                FriendPlayFabId = playfabId
            },ResponseAddFriend,ErrorResponseAddFriend);
    }

    void ResponseAddFriend(AddFriendResult result)
    {
       EventManager.Broadcast(RESPONSE_EVENT.AddFriendSuccess);
    }

    void ErrorResponseAddFriend(PlayFabError error)
    {
        EventManager.Broadcast(RESPONSE_EVENT.AddFriendFail);
    }

    public void RequestAddFriendForDisplayName(string FriendTitleDisplayName)
    {
       if(!IsLogin) return;

        PlayFabClientAPI.AddFriend(new AddFriendRequest
            {
                FriendTitleDisplayName = FriendTitleDisplayName
            },ResponseAddFriendForDisplayName,ErrorResponseAddFriend);
    }

    void ResponseAddFriendForDisplayName(AddFriendResult result)
    {
        // The extra true argument marks add-by-display-name. Add-by-id broadcasts AddFriendSuccess
        // with no argument, while both failures share AddFriendFail.
        EventManager.Broadcast(RESPONSE_EVENT.AddFriendSuccess,true);
    }

    public void RequestRemoveFriend(string playfabId)
    {
        if(!IsLogin) return;

        PlayFabClientAPI.RemoveFriend(new RemoveFriendRequest
            {
                FriendPlayFabId = playfabId
            },ResponseRemoveFriend,OnError);
    }

    void ResponseRemoveFriend(RemoveFriendResult result)
    {
        EventManager.Broadcast(RESPONSE_EVENT.RemoveFriend);
    }

    public void RequestSetFriendTags(string playfabId,string tag)
    {
        if(!IsLogin) return;

        SetFriendTagsRequest request    = new SetFriendTagsRequest();
        request.FriendPlayFabId         = playfabId;
        request.Tags                    = new List<string>();
        // The request carries exactly one tag, the one passed in.
        request.Tags.Add(tag);

        PlayFabClientAPI.SetFriendTags(request,ResponseSetFriendTags,ErrorResponseSetFriendTags);
    }

    /// <summary>
    /// Error and success both broadcast SetFriendTags with no argument, so the event alone does not
    /// show which occurred.
    /// </summary>
    void ErrorResponseSetFriendTags(PlayFabError error)
    {
        EventManager.Broadcast(RESPONSE_EVENT.SetFriendTags);
    }

    void ResponseSetFriendTags(SetFriendTagsResult result)
    {
        EventManager.Broadcast(RESPONSE_EVENT.SetFriendTags);
    }

    public void RequestGetFriendsList()
    {
        if(!IsLogin) return;
        GetFriendsListRequest request   = new GetFriendsListRequest();
        PlayFabClientAPI.GetFriendsList(request,ResponseGetFriendsList,OnError);
    }

    protected virtual void ResponseGetFriendsList(GetFriendsListResult result)
    {
        EventManager.Broadcast(RESPONSE_EVENT.GetFriendsList);
    }

    public void RequestGetFriendLeaderboard(string StatisticName, int StartPosition, int MaxResultsCount)
    {
        if(!IsLogin) return;
        GetFriendLeaderboardRequest request             = new GetFriendLeaderboardRequest();
        request.StatisticName                           = StatisticName;
        request.StartPosition                           = StartPosition;
        request.MaxResultsCount                         = MaxResultsCount;
        PlayFabClientAPI.GetFriendLeaderboard(request,ResponseGetFriendLeaderboard,OnError);
    }

    protected virtual void ResponseGetFriendLeaderboard(GetLeaderboardResult result)
    {
        EventManager.Broadcast(RESPONSE_EVENT.GetFriendLeaderBoard);
    }

    //####################################################
    //###########               COUPON            ########
    //####################################################
    public void RequestRedeemCoupon(string CouponCode)
    {
        if(!IsLogin) return;
        PlayFabClientAPI.RedeemCoupon(new RedeemCouponRequest
            {
                CouponCode = CouponCode
            },ResponseRedeemCoupon,ErrorRedeemCoupon);
    }

    void ResponseRedeemCoupon(RedeemCouponResult result)
    {
        // A null or empty GrantedItems list broadcasts nothing, neither success nor fail.
        // Otherwise only the first item's ItemId is reported: a coupon granting two items reports
        // just the first.
        if(result.GrantedItems == null || result.GrantedItems.Count == 0) return;
        EventManager.Broadcast(RESPONSE_EVENT.RedeemCouponSuccess,result.GrantedItems[0].ItemId);
    }

    void ErrorRedeemCoupon(PlayFabError error)
    {
        // error.Error is a PlayFab error code, so its name is broadcast as a string.
        EventManager.Broadcast(RESPONSE_EVENT.RedeemCouponFail,error.Error.ToString());
    }

    //####################################################
    //###########               IN-APP PURCHASES  ########
    //####################################################
    public void RequestValidateGooglePlayPurchase(string ReceiptJson,string Signature)
    {
        if(!IsLogin) return;

        PlayFabClientAPI.ValidateGooglePlayPurchase(new ValidateGooglePlayPurchaseRequest
        {
            ReceiptJson     = ReceiptJson,
            Signature       = Signature
        },ResponseValidateGooglePlayPurchase,ErrorValidateGooglePlayPurchase);
    }

    void ResponseValidateGooglePlayPurchase(ValidateGooglePlayPurchaseResult result)
    {

    }

    void ErrorValidateGooglePlayPurchase(PlayFabError error)
    {

    }

    public void RequestValidateIOSReceipt(string ReceiptData)
    {
        if(!IsLogin) return;
        PlayFabClientAPI.ValidateIOSReceipt(new ValidateIOSReceiptRequest
        {
            ReceiptData = ReceiptData
        },ResponseValidateIOSReceipt,ErrorValidateIOSReceipt);
    }

    void ResponseValidateIOSReceipt(ValidateIOSReceiptResult result)
    {

    }

    void ErrorValidateIOSReceipt(PlayFabError error)
    {

    }

    //####################################################
    //###########               CLOUD SCRIPT      ########
    //####################################################
    public void RequestCloudScript(string FunctionName)
    {
        if(!IsLogin) return;
        PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest
            {
                FunctionName    = FunctionName
            },ResponseCloudScript,OnError);
    }

    protected virtual void ResponseCloudScript(ExecuteCloudScriptResult result)
    {
        // Broadcasts the function name together with the raw FunctionResult as an object argument.
        EventManager.Broadcast(RESPONSE_EVENT.CloudScript,result.FunctionName,(object)result.FunctionResult);
    }

    //####################################################
    //###########               CDN CONTENT       ########
    //####################################################
    public void RequestGetContentDownloadUrl(string Key)
    {
        if(!IsLogin) return;
        PlayFabClientAPI.GetContentDownloadUrl(new GetContentDownloadUrlRequest
            {
                Key             = Key
            },ResponseGetContentDownloadUrl,OnError);
    }

    protected virtual void ResponseGetContentDownloadUrl(GetContentDownloadUrlResult result)
    {
        // Recovers the original request from result.Request so the broadcast pairs the Key that
        // was asked for with the returned URL.
        GetContentDownloadUrlRequest request        = (GetContentDownloadUrlRequest)(result.Request);
        EventManager.Broadcast(RESPONSE_EVENT.GetContentDownloadUrl,request.Key,result.URL);
    }

    //####################################################
    //###########               TITLE NEWS        ########
    //####################################################
    public void RequestGetTitleNews(int Count)
    {
        if(!IsLogin) return;
        PlayFabClientAPI.GetTitleNews(new GetTitleNewsRequest
            {
                Count           = Count
            },ResponseGetTitleNews,OnError);
    }

    protected virtual void ResponseGetTitleNews(GetTitleNewsResult result)
    {
        EventManager.Broadcast(RESPONSE_EVENT.GetTitleNews);
    }

    //####################################################
    //###########               TITLE DATA        ########
    //####################################################
    public void RequestGetTitleData(List<string> Keys = null)
    {
        if(!IsLogin) return;

        GetTitleDataRequest request         = new GetTitleDataRequest();
        // A null Keys leaves the request's Keys unset instead of sending an empty list; a supplied
        // list limits which title data keys are requested.
        if(Keys != null)
        {
            request.Keys                    = Keys;
        }
        PlayFabClientAPI.GetTitleData(request,ResponseGetTitleData,OnError);
    } 

    protected virtual void ResponseGetTitleData(GetTitleDataResult result)
    {
        EventManager.Broadcast(RESPONSE_EVENT.GetTitleData);
    }

    //####################################################
    //###########               TIME              ########
    //####################################################
    public void RequestWriteTitleEvent(string EventName)
    {
        if(!IsLogin) return;
        PlayFabClientAPI.WriteTitleEvent(new WriteTitleEventRequest
            {
                EventName   = EventName
            },ResponseWriteTitleEvent,OnError);
    }

    protected virtual void ResponseWriteTitleEvent(WriteEventResponse result)
    {
        
    }

    public void RequestGetTime()
    {
        if(!IsLogin) return;
        GetTimeRequest request          = new GetTimeRequest();
        PlayFabClientAPI.GetTime(request,ResponseGetTime,OnError);
    }

    protected virtual void ResponseGetTime(GetTimeResult result)
    {
        // Broadcasts the server time value carried in the result.
        EventManager.Broadcast(RESPONSE_EVENT.GetTime,result.Time);
    }

	protected void OnError(PlayFabError error)
	{
		
	}

    /// <summary>
    /// Example: with server REAL and key "score" this returns "REAL_score", keeping data for
    /// different servers under separate keys.
    /// </summary>
    public string GetKey(string key)
    {
        return string.Format("{0}_{1}",server.ToString(),key);
    }
}

#region CUSTOM
/// <summary>
/// The parameterless constructor fills empty strings, so the fallback objects built in
/// ResponseUpdateUserData have non-null fields. cmd is not read here; it only travels with the
/// object back to listeners.
/// </summary>
public class PlayFabUserData
{
    public string cmd;
    public string key;
    public string data;

    public PlayFabUserData()
    {
        cmd         = string.Empty;
        key         = string.Empty;
        data        = string.Empty;
    }

    public PlayFabUserData(string cmd,string key,string data) {
        this.cmd    = cmd;
        this.key    = key;
        this.data   = data;
    }
}

/// <summary>
/// key becomes the statistic name and score its value in RequestUpdatePlayerStatistics. id is
/// carried back to listeners but never sent.
/// </summary>
public class PlayFabPlayerStatistics
{
    public string id;
    public string key;
    public int score;

    public PlayFabPlayerStatistics()
    {
        id          = string.Empty;
        key         = string.Empty;
        score       = 0;
    }

    public PlayFabPlayerStatistics(string id,string key,int score)
    {
        this.id     = id;
        this.key    = key;
        this.score  = score;
    }
}

#endregion
