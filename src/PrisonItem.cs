/*
 * Caged character freed on the first trigger contact from a collider tagged Character. The rescue
 * hides the help sign, plays the rescue sound and animation, and adds the character's kind, as an
 * int, to the unlock list.
 */
using UnityEngine;

public class PrisonItem : MonoBehaviour
{
    public CharBody char_body;
    public HitChecker hit_checker;
    public Animation rescue_anim;
    public GameObject go_help;

    bool is_play;

    void Start()
    {
        hit_checker.ActionTriggerEnter = ActionTriggerEnter;
        is_play = true;
    }

    public void SetKind(CharBody.KIND kind)
    {
        char_body.SetKind(kind);
        char_body.UpdateMotion(CharBody.MOTION.IDLE);

        go_help.SetActive(true);
    }

    void ActionTriggerEnter(Collider2D col2D)
    {
        if(col2D.tag == "Character")
        {
            if(is_play)
            {
                go_help.SetActive(false);

                KiwiDefines.PlaySFX(KiwiDefines.SFX_NAME.Rescue);
                ActiveAnimation.Play(rescue_anim, AnimationOrTween.Direction.Forward);

                UserData.Instance.unlock_list.Add((int)char_body.kind);
            }
            
            // Cleared after the first contact, so later contacts do nothing.
            is_play = false;
        }
    }
}
