using UnityEngine;

/// <summary>
/// 기준 GameObject의 Position에 따라 상대 GameObject의 Position 값을 변경합니다.
/// ex. callednotice event창에서 노치타입 기기에서 해당 GameObject의 포지션이 틀어지는 현상이 있으현 사용합니다.
/// </summary>
public class RatioToPosition : MonoBehaviour
{
    public GameObject go_anchor;
    public GameObject go_Main;

    float prev_y = 0.0f;

    /// <summary>
    /// Running once in Start applies the offset before the first physics step.
    /// </summary>
    void Start()
    {
        FixedUpdate();
    }

    void FixedUpdate()
    {
        float current_y = go_anchor.transform.localPosition.y;
        // Exact float comparison: the work runs only when the anchor's y actually moves.
        if(prev_y == current_y)
        {
            return; // same position
        }
        prev_y = current_y;
        float offset = 0.0f;

        // Above 500 the main object moves by half of the excess over 480. For example, y = 600
        // gives an offset of 60. At 500 or below it goes back to 0.
        if (current_y > 500.0f)
        {
            offset = (current_y - 480.0f) / 2.0f;
        }
        VectorUtil.localy(go_Main.transform, offset);
    }
}
