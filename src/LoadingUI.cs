/*
 * Drives a loading overlay from events: SHOW turns on the show object, wall and panel, ACTIVE
 * turns on only the wall and panel, and HIDE turns all three off. While either shown state is on,
 * Update adds frame time, and after loading_time_out seconds it broadcasts DELAY_HIDE and hides
 * the overlay.
 */
using UnityEngine;

public class LoadingUI : MonoBehaviour
{
    public enum EVENT
    {
        SHOW,
        ACTIVE,
        HIDE,
        DELAY_HIDE
    };

    /// <summary>
    /// Static, so one flag is shared by every LoadingUI and readable from other code.
    /// </summary>
    public static bool isActive = false;

    public GameObject panel;
    public GameObject show;
    public GameObject wall;

    float loading_time = 0.0f;
    public float loading_time_out = 10.0f;

    void Update()
    {
        if (isActive)
        {
            loading_time += Time.deltaTime;
            if (loading_time > loading_time_out)
            {
                loading_time = 0.0f;
                EventManager.Broadcast(EVENT.DELAY_HIDE);
                HideLoadingUI();
            }
        }






    }

    void Awake()
    {

        // Runs before Start adds the listeners, so the overlay always starts hidden.
        HideLoadingUI();
    }

    // Use this for initialization
    void Start()
    {
        EventManager.AddListener(EVENT.SHOW, ShowLoadingUI);
        EventManager.AddListener(EVENT.ACTIVE, ActiveLoadingUI);
        EventManager.AddListener(EVENT.HIDE, HideLoadingUI);
    }

    void ShowLoadingUI()
    {
        loading_time = 0;
        isActive = true;
        show.SetActive(true);
        wall.SetActive(true);
        panel.SetActive(true);
    }

    void ActiveLoadingUI()
    {
        loading_time = 0;
        isActive = true;
        show.SetActive(false);
        wall.SetActive(true);
        panel.SetActive(true);
    }

    void HideLoadingUI()
    {
        isActive = false;
        show.SetActive(false);
        wall.SetActive(false);
        panel.SetActive(false);


    }





}
