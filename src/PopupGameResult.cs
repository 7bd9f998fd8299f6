/*
 * Shows the end-of-round result. OpenPopup picks the best-score or normal layout, plays and sizes
 * the recorded GIF when IsRecordScore holds, credits the round's coins, saves, uploads both
 * leaderboards and grants achievements. The buttons either clear the GIF and load a scene, or
 * start a share. On Android a share first asks, through an event, whether the app is installed,
 * and continues in CheckPackageResult. After a share, a one-time coin reward is tried ten seconds
 * later and again when the app resumes. A chain of PlayFab responses fills in the rank label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopupGameResult : PopupBase
{
    public GameObject go_best_score;
    public GameObject go_normal_score;
    public GameObject btn_retry;
    public GameObject btn_retry_best;
    public GameObject btn_main;
    public GameObject btn_main_best;
    public GameObject btn_fb;
    public GameObject btn_twit;

    public GameObject icon_free;

    public UISlider slider_progress;
    public UILabel lb_progress;
    public Image image;

    public UISprite img_progress;

    public UILabel lb_score;
    public UILabel lb_best_score;
    public UILabel lb_rank;

    /// <summary>
    /// Set when a share begins, so that returning to the game from the sharing app can trigger
    /// ShareReward.
    /// </summary>
    bool is_share;

    /// <summary>
    /// Package names compared with the payload of CHECK_PACKAGE_RESULT, which routes the answer to
    /// the matching share.
    /// </summary>
    string package_facebook = "com.facebook.katana";
    string package_twitter = "com.twitter.android";

    void Start()
    {
        // The answer to the CHECK_PACKAGE broadcast sent by ClickShare arrives in
        // CheckPackageResult through this listener.
        EventManager.AddListener<string, bool>(KiwiAOS_Utility.EVENT.CHECK_PACKAGE_RESULT, CheckPackageResult);        
    }

    /// 초기화
    public override void Awake()
    {
        base.Awake();

        UIEventListener.Get(btn_twit).onClick = ClickShare;
        UIEventListener.Get(btn_fb).onClick = ClickShare;

        UIEventListener.Get(btn_retry).onClick = ClickRetry;
        UIEventListener.Get(btn_retry_best).onClick = ClickRetry;

        UIEventListener.Get(btn_main).onClick = ClickMain;
        UIEventListener.Get(btn_main_best).onClick = ClickMain;

        // The GIF singleton holds one callback of each kind, so this popup replaces whatever was
        // assigned before. It then receives save progress, save completion and share results.
        Kiwi_GIF.Instance.ActionSaveProgress = ActionSaveProgress;
        Kiwi_GIF.Instance.ActionSaveComplete = ActionSaveComplete;
        Kiwi_GIF.Instance.ActionSocialSharing = ActionSocialSharing;

        lb_progress.text = string.Empty;
        slider_progress.value = 0.0f;

        // Placeholder that stays until ResponseGetLeaderBoardAround finds a positive rank.
        lb_rank.text = "-";

        image.gameObject.SetActive(false);

        // These handlers form a chain. A statistics update requests the top-score board, that
        // reply requests the entries around the player, and the last reply writes the rank.
        EventManager.AddListener<PlayFabPlayerStatistics>(PlayFabBase.RESPONSE_EVENT.UpdatePlayerStatistics, UpdatePlayerStatistics);
        EventManager.AddListener(PlayFabBase.RESPONSE_EVENT.GetLeaderBoard, ResponseGetLeaderBoard);
        EventManager.AddListener(PlayFabBase.RESPONSE_EVENT.GetLeaderBoardAround, ResponseGetLeaderBoardAround);

        // The free badge shows only while GameConfig says the share reward has not been claimed.
        icon_free.SetActive(!GameConfig.is_share_reward);
    }

    void UpdatePlayerStatistics(PlayFabPlayerStatistics statistics)
    {
        // Each chain handler returns first if the popup is hidden, so events raised while another
        // screen is up start no further requests.
        if (gameObject.activeInHierarchy == false)
            return;

        if (PlayFabBase.Instance.IsLogin == false)
            return;

        PlayFabBase.Instance.RequestGetLeaderboard(KiwiDefines.LEADER_BOARD.TopScore.ToString(), 1, 100);
    }

    void ResponseGetLeaderBoard()
    {
        if (gameObject.activeInHierarchy == false)
            return;

        PlayFabBase.Instance.RequestGetLeaderboardAroundPlayer(KiwiDefines.LEADER_BOARD.TopScore.ToString(), 1);
    }

    void ResponseGetLeaderBoardAround()
    {
        if (gameObject.activeInHierarchy == false)
            return;

        int rank = PlayFabCenter.GetMyRank(KiwiDefines.LEADER_BOARD.TopScore.ToString());
        // A rank of zero or below counts as no result and leaves the label at "-".
        if (rank <= 0)
            return;

        lb_rank.text = rank.ToString();
    }

    public override void OpenPopup()
    {        
        base.OpenPopup();

        // IsRecordScore chooses the layout and also decides between showing the GIF and the
        // interstitial call.
        go_best_score.SetActive(GameConfig.IsRecordScore());
        go_normal_score.SetActive(!GameConfig.IsRecordScore());        

        if (GameConfig.IsRecordScore())
        {            
            image.gameObject.SetActive(true);

            Kiwi_GIF.Instance.Play(image);

            // Width is fixed at 180 and the height keeps the GIF's aspect ratio. For example, a
            // 360x640 GIF gives a ratio of 0.5, a size of 180x320, and a progress sprite 330 high,
            // 10 taller than the image.
            float ratio = 180.0f / Kiwi_GIF.Instance.width;

            image.rectTransform.sizeDelta = new Vector2(180, Kiwi_GIF.Instance.height * ratio);
            img_progress.height = (int)(Kiwi_GIF.Instance.height * ratio) + 10;

            KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.BestScore);
        }
        else
        {            
            // Only a round that sets no record reaches the interstitial call, with 120 passed
            // through.
            UserData.Instance.ShowInterstitial(120);
        }
                   
        // best_score is raised before the labels and achievements read it, so both already see
        // this round's score.
        if (GameConfig.IsBestScore())
        {
            UserData.Instance.best_score = GameConfig.score;
        }
                
        lb_score.text = string.Format("{0}", GameConfig.score);

        lb_best_score.text = string.Format("{0}", UserData.Instance.best_score);

        // The round's coins are added to the saved total before Save runs and before that total is
        // uploaded to the Coin board.
        UserData.Instance.coin += GameConfig.coin;
        UserData.Instance.Save();

        UserData.Instance.UploadScore(KiwiDefines.LEADER_BOARD.TopScore.ToString(), GameConfig.score);
        UserData.Instance.UploadScore(KiwiDefines.LEADER_BOARD.Coin.ToString(), UserData.Instance.coin);

        UpdateAchievement();
    }

    void UpdateAchievement()
    {
        // The base achievement is reported every time, plus each tier of 10 up to best_score. For
        // example, a best_score of 45 reports the base one plus 10, 20, 30 and 40, and does so
        // again on every result, because the checks are cumulative, not exact.
        Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_meet_the_universe);

        if (UserData.Instance.best_score >= 10)
        {
            Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_10_points_achieved);
        }
        if (UserData.Instance.best_score >= 20)
        {
            Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_20_points_achieved);
        }
        if (UserData.Instance.best_score >= 30)
        {
            Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_30_points_achieved);
        }
        if (UserData.Instance.best_score >= 40)
        {
            Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_40_points_achieved);
        }
        if (UserData.Instance.best_score >= 50)
        {
            Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_50_points_achieved);
        }
        if (UserData.Instance.best_score >= 60)
        {
            Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_60_points_achieved);
        }
        if (UserData.Instance.best_score >= 70)
        {
            Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_70_points_achieved);
        }
        if (UserData.Instance.best_score >= 80)
        {
            Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_80_points_achieved);
        }
        if (UserData.Instance.best_score >= 90)
        {
            Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_90_points_achieved);
        }
        if (UserData.Instance.best_score >= 100)
        {
            Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_100_points_achieved);
        }
    }

    void ActionSocialSharing(bool is_success)
    {
        // A share ends, whether it succeeded or not, by hiding the loading overlay that
        // ShareFacebook or ShareTwitter showed.
        EventManager.Broadcast(LoadingUI.EVENT.HIDE);
    }

    void ActionSaveProgress(int id, float progress)
    {
        slider_progress.value = progress;
        // progress is a fraction from 0 to 1 shown with one decimal, so 0.456 reads as 45.6%.
        lb_progress.text = string.Format("{0:F1}%", progress * 100);        
    }

    void ActionSaveComplete()
    {
        slider_progress.value = 1.0f;
        lb_progress.text = string.Empty;
    }
    
    void ClickMain(GameObject go)
    {
        // Both exits clear the GIF singleton before loading the next scene.
        Kiwi_GIF.Instance.Clear();
        
        KiwiDefines.Go(Kiwi_Scene.SceneName.SceneLobby);

        UserData.Instance.Save("SaveScore");
    }

    void ClickRetry(GameObject go)
    {
        Kiwi_GIF.Instance.Clear();

        KiwiDefines.Go(Kiwi_Scene.SceneName.SceneGame);
    }
    
    void ClickShare(GameObject go)
    {
        // On Android the share waits for CheckPackageResult, while other platforms share at once.
        // Any button other than btn_fb is treated as Twitter.
        RuntimePlatform platform = Application.platform;
        if (platform == RuntimePlatform.Android)
        {
            if (go == btn_fb)
            {
                EventManager.Broadcast(KiwiAOS_Utility.EVENT.CHECK_PACKAGE, package_facebook);
            }
            else
            {
                EventManager.Broadcast(KiwiAOS_Utility.EVENT.CHECK_PACKAGE, package_twitter);
            }
        }
        else
        {
            if (go == btn_fb)
            {
                ShareFacebook();
            }
            else
            {
                ShareTwitter();
            }
        }
    }

    void ShareFacebook()
    {
        // Returns without sharing only when the GIF is both recording and saving.
        if (Kiwi_GIF.Instance.is_recording && Kiwi_GIF.Instance.is_saving)
            return;

        is_share = true;

        EventManager.Broadcast(LoadingUI.EVENT.SHOW);

        Kiwi_GIF.Instance.Share(Kiwi_GIF.SOCIAL.FACEBOOK, "#SpaceCorgi");
        Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_share_your_best_score);

        // The ten-second timer starts with the share. OnReward's global flag keeps the timer and
        // the resume path from paying twice.
        StartCoroutine(IE_ShareReward());
    }

    void ShareTwitter()
    {
        if (Kiwi_GIF.Instance.is_recording && Kiwi_GIF.Instance.is_saving)
            return;

        is_share = true;

        EventManager.Broadcast(LoadingUI.EVENT.SHOW);

        Kiwi_GIF.Instance.Share(Kiwi_GIF.SOCIAL.TWITTER, "#SpaceCorgi");
        Kiwi_Platform.Instance.UpdateAchievements(Kiwi_Platform.ACHIEVEMENT_KIND.achievement_share_your_best_score);

        StartCoroutine(IE_ShareReward());
    }

    void OnApplicationPause(bool is_pause)
    {
        // On resume after a share, the reward is tried at once instead of waiting for the timer.
        if (is_pause == false)
        {
            if (is_share)
            {
                ShareReward();
            }
        }
    }

    void ShareReward()
    {
        // An inactive popup pays nothing. The reward amount is fixed at 50.
        if (gameObject.activeInHierarchy)
        {
            OnReward(50);
        }
    }

    IEnumerator IE_ShareReward()
    {
        yield return new WaitForSeconds(10.0f);

        ShareReward();
    }

    public void OnReward(int reward)
    {
        // GameConfig.is_share_reward makes the reward one-time: once it is set, every later call
        // returns here.
        if (GameConfig.is_share_reward)
            return;

        GameConfig.is_share_reward = true;

        UserData.Instance.coin += reward;
        EventManager.Broadcast(CoinUI.EVENT.UPDATE);

        string desc = string.Format(KiwiDefines.GetLocalization(KiwiDefines.CSV.Lobby_Reward), reward);
        KiwiDefines.Popup(NoticePopup.TYPE.Confirm, desc);

        // The notice is opened before NoticePopup.Instance.buttonOk is read. The confetti is
        // placed at that button's position, raised on y by GetWorldPoint(100).
        Vector3 pos = NoticePopup.Instance.buttonOk.transform.position;
        pos.y += KiwiDefines.GetWorldPoint(100);

        EffectManager.Instance.Play(EffectManager.NAME.Confetti3DBlast2, pos, NoticePopup.Instance.buttonOk, RenderQueueModifier.renderType.front, false);

        KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.Reward);

        UserData.Instance.Save("OnReward");
    }
    
    void CheckPackageResult(string package, bool is_result)
    {
        if (gameObject.activeInHierarchy == false)
            return;

        // Results for any other package are ignored. A false result shows a not-installed notice
        // instead of sharing.
        if (package == package_facebook)
        {
            if (is_result)
            {
                ShareFacebook();
            }
            else
            {
                KiwiDefines.Popup(NoticePopup.TYPE.Confirm, "Facebook is not installed");
            }
        }
        else if (package == package_twitter)
        {
            if (is_result)
            {
                ShareTwitter();
            }
            else
            {
                KiwiDefines.Popup(NoticePopup.TYPE.Confirm, "Twitter is not installed");
            }
        }

    }
}
