/*
 * Static lobby settings kept in anti-cheat obscured types. IsAvailVideo reports true once
 * UserData's video_time is zero or below.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class LobbyConfig
{
    public static ObscuredInt mod_count         = 0;
    public static ObscuredDouble daily_time     = 24 * 60 * 60;
    public static ObscuredFloat shop_video_time  = 120.0f;

    public static string MUSIC                  = "Lobby";

    public static void Init()
    {        
    }    

    public static bool IsAvailVideo()
    {
        return UserData.Instance.video_time <= 0;
    }    
}
