/*
 * Shows a coin that bobs in place until it is hit, then flies upward, slowing each frame, until it
 * is removed. SetKind resets it to the live, bobbing state. OnHit plays a sound and starts the
 * flight. Update drives both motions. Once the flight speed drops to remove_gravity, Update calls
 * OnRemove, which updates the coin count and passes the object to the field manager's RemoveCoin.
 */
using UnityEngine;

public class CoinItem : MonoBehaviour
{
    public enum KIND
    {
        NORMAL,
        BIG,
        SPECIAL
    }

    [HideInInspector]
    public KIND kind;
    public UISprite icon;

    float fly;
    float t;

    bool is_active;

    [HideInInspector]
    public bool is_live = true;

    float gravity      = 100;
    float jump_power   = 1000;
    float remove_gravity = -10;

    public void SetKind(KIND kind)
    {
        this.kind = kind;
        is_live = true;
        is_active = true;

        icon.depth= 10;

        t = 0;
        if(kind == KIND.BIG)
        {
            icon.transform.localScale = VectorUtil.scale2D(1.5f);
        }
        else
        {
            icon.transform.localScale = VectorUtil.scale2D(1.0f);
        }
    }
        

    public void OnHit()
    {
        is_live = false;

        // With a timeScale of 1, the offsets run 1000, 900, down to 100, then 0. After that frame
        // fly is -100, which is past -10, so removal comes on the eleventh frame.
        fly = jump_power * Defines.timeScale;

        if(kind == KIND.BIG)
        {
            KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.Coin2);
        }
        else
        {
            KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.Coin);
        }
    }

    void Update()
    {
        if(is_active)
        {
            if(is_live)
            {
                t += Defines.timeScale * 2;

                VectorUtil.localy(icon.gameObject.transform, Mathf.Sin(t) * 20);
            }
            else
            {
                VectorUtil.addlocaly(this.gameObject.transform, fly);

                fly -= gravity * Defines.timeScale;

                if(fly <= remove_gravity)
                {
                    is_active = false;
                    OnRemove();
                }
            }
        }
    }

    void OnRemove()
    {
        GameManager.Instance.UpdateCoin();
        GameManager.Instance.field_manater.RemoveCoin(this.gameObject);
    }
}
