/*
 * Keeps the renderers under this object drawn just in front of or behind an NGUI target. Each
 * frame Update reads the render queue of the target's widget draw call, or, without a widget, its
 * parent panel's starting render queue. It adds 1 for front or subtracts 1 for back (3000 front
 * gives 3001) and writes the result to every child renderer's material when it changed.
 */
using UnityEngine;

/// <summary>
/// 이펙트에 WIDGET이나 PANEL에 연결되어 있는 경우에 OBJECT LEVEL을 조정한다.
/// </summary>
public class RenderQueueModifier : MonoBehaviour
{
    public enum renderType
    {
        front,
        back
    };


    private UIWidget widget;
    private UIPanel panel;

    public GameObject target; // 연결된 오브젝트

    public renderType type;

    private Renderer[] _renderers;

    private int _lastQueue;

    void Awake()
    {
        // Collected once, inactive children included; renderers added later are not updated.
        _renderers = GetComponentsInChildren<Renderer>(true);
    }

    void OnEnable()
    {
        if (target == null)
        {
            return;
        }

        widget = target.GetComponentInChildren<UIWidget>(true);
    }

    public void SetWidget(UIWidget widget)
    {
        this.widget = widget;
    }

    void Update()
    {
        if (target == null)
        {
            return;
        }

        int renderQueue = 0;

        if (widget != null)
        {
            if (widget.drawCall == null)
            {
                return;
            }
            renderQueue = widget.drawCall.renderQueue;
        }
        else
        {
            panel = target.GetComponentInParent<UIPanel>();

            if (panel == null)
            {
                return;
            }

            renderQueue = panel.startingRenderQueue;
        }

        renderQueue += (type == renderType.front ? 1 : -1);

        if (_lastQueue != renderQueue)
        {
            _lastQueue = renderQueue;

            foreach (var ren in _renderers)
            {
                // Renderer.material gives this renderer its own material instance, so the shared
                // material asset is not changed.
                ren.material.renderQueue = _lastQueue;
            }
        }
    }
}
