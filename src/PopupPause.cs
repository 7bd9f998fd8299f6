/*
 * Pause popup that reports its pause state through ActionPause. It passes true when the object is
 * enabled and false when Close runs, before the base close. The out button closes the popup and
 * then calls ActionOut, while continue only closes it.
 */
using UnityEngine;

public class PopupPause : PopupBase
{
    public System.Action<bool> ActionPause;
    public System.Action ActionOut;

    public GameObject btn_out;
    public GameObject btn_continue;

    public TweenScale tween;

    public override void OnEnable()
    {
        base.OnEnable();

        if (ActionPause != null)
        {
            ActionPause(true);
        }
    }

    public override void OpenPopup()
    {
		base.OpenPopup();
        
        // Reset before Play, so every opening animates from the start.
        tween.ResetToBeginning();
        tween.Play();        
    }

    public override void Close()
    {
        if (ActionPause != null)
        {
            ActionPause(false);
        }

        base.Close();        
    }

    void Start()
    {
        UIEventListener.Get(btn_out).onClick = ClickOut;
        UIEventListener.Get(btn_continue).onClick = ClickContinue;
    }

    void ClickOut(GameObject go)
    {
        KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.PopupClose);

        ClosePopup();

        if (ActionOut != null)
        {
            ActionOut();
        }
    }

    void ClickContinue(GameObject go)
    {
        KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.Button);

        ClosePopup();
    }
}
