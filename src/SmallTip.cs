/*
 * Shows a single tip graphic that shrinks in from BIGSCALE to normal size, waits one second, then
 * grows back to BIGSCALE as it closes. init instantiates the tips_link entry at Index, reads an
 * optional sendEvent flag and creates a tween Timer whose events drive UpdateFrame and
 * FrameCompleted. ShowSmallTip and HideSmallTip set TipState and the easing, then start that
 * timer. When the hide finishes, the tip either dispatches CLOSE_SMALLTIP with itself as the event
 * data or disposes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Welrotec.Core.Events;
using Welrotec.Core.Utils;
using Welrotec.Core.Animation;
using Welrotec.Core.Display;
using LitJson;
using Event = Welrotec.Core.Events.Event;
using Sprite = Welrotec.Core.Display.Sprite;
public class SmallTip : DisplayObjectContainer {
    public DisplayObject[] tips_link;
    private DisplayObject tipObject;
    private Timer timer;

    private int HIDE_STATE = 1;
    private int SHOW_STATE = 0;
    private int TipState = 0;
    /// <summary>
    /// init always sets these to BigToNormal and NormalToBig; the other Fade values are only
    /// compared against.
    /// </summary>
    private string AnimShow = string.Empty;
    private string AnimHide = string.Empty;

    private float BIGSCALE = 3;
    private bool sendEvent = true;
    public SmallTip()
        : base()
    {
    }
    public static string SHOW_SMALLTIP = "smallTipshow_event";
    public static string CLOSE_SMALLTIP = "smallTipclose_event";

    public static string Fade_fromNormalToSmall = "NormalToSmall";
    public static string Fade_fromNormalToBig = "NormalToBig";
    public static string Fade_fromZeroToNormal = "ZeroToNormal";
    public static string Fade_fromNormalToZero = "NormalToZero";
    public static string Fade_fromBigToNormal = "BigToNormal";
    
    public void init(int Index = 0, Hashtable Para = null)
	{
        AnimShow = Fade_fromBigToNormal;
        AnimHide = Fade_fromNormalToBig;
        // Index must be inside tips_link; the copy is placed at the container's origin.
        tipObject = Instantiate(tips_link[Index]);
        addChild(tipObject, true);
        tipObject.x = 0;
        tipObject.y = 0;
        if (Para != null)
        {
            if (Para.ContainsKey("sendEvent"))
            {
                // The value must be a boxed bool, or the cast throws. Without this key, the tip
                // dispatches CLOSE_SMALLTIP instead of disposing itself.
                sendEvent = (bool)Para["sendEvent"];
            }
        }
		timer = stage.GetObject().gameObject.AddComponent<Timer>();
        addChild(timer, true);
		timer.init(Timer.TYPE_TWEEN,0.5f,10000,null);
		timer.addEventListener(TimerEvent.TIMER,UpdateFrame);
		timer.addEventListener(TimerEvent.TIMER_COMPLETE,FrameCompleted);
        
	}
    public void ShowSmallTip()
    {
        if (AnimShow == Fade_fromBigToNormal)
        {
            // Only the BigToNormal show does this: the tip starts enlarged before the first tick
            // arrives.
            scale  =  BIGSCALE;
        }
        timer.easetype = Sprite.EaseType.easeOutBack;
        TipState = SHOW_STATE;
        // The timer is created in init, so init must run before this method.
        timer.start();
    }
    public void UpdateFrame(Event e)
    {
        TimerEvent t_event = e.data as TimerEvent;
        Hashtable t_para = t_event.TimePara;
        float t_percent = (float)t_para["Percent"];
        if (TipState == HIDE_STATE)
        {
            if (AnimHide == Fade_fromNormalToZero)
            {
                scale = 1 - t_percent;
            }
            else if (AnimHide == Fade_fromNormalToBig)
            {
                // At Percent 0.5, the hide gives 1 + 2 × 0.5 = 2, and the show below gives 3 − 2 ×
                // 0.5 = 2. A mode not matched here leaves scale unchanged.
                scale = 1 + (BIGSCALE - 1) * t_percent;
            }
        }
        else if (AnimShow == Fade_fromBigToNormal)
        {
            scale = BIGSCALE - ( BIGSCALE - 1) * t_percent;
        }
    }
    public void FrameCompleted()
    {
        if (TipState == HIDE_STATE)
        {
            // Scale ends at 0 after either hide mode.
            scale = 0;
            if (sendEvent)
            {
                dispatch(CLOSE_SMALLTIP, new EventData(this));
            }
            else
            {
                Dispose();
            }
        }
        else
        {
            if (AnimShow == Fade_fromBigToNormal)
            {
                scale = 1;
            }
            // Holds the tip at normal size for one second before HideSmallTip runs.
            StartCoroutine("HideWindowHandle");
        }
    }
    private IEnumerator HideWindowHandle()
    {
        yield return new WaitForSeconds(1);
        this.HideSmallTip();
    }
    public void HideSmallTip()
    {
        // Calling HideSmallTip early cancels the pending wait, so the hide is not started a second
        // time.
        StopCoroutine("HideWindowHandle");
        TipState = HIDE_STATE;
        timer.easetype = Sprite.EaseType.easeInBack;
        timer.reset();
        timer.start();
    }
    public void Dispose()
    {
        StopCoroutine("HideWindowHandle");
        this.clearEvents();
        base.Dispose();
        Destroy(this.gameObject);
    }
}
