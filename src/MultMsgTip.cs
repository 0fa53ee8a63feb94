/*
 * Shows one of five message panels at a time and scales it in and out. init parents the panels and
 * lists them in ShowArr, so a panel's list position plus one is its frame number. It also gives
 * each panel its text label and sets up one tween Timer whose TIMER and TIMER_COMPLETE events
 * drive UpdateFrame and FrameCompleted. gotoAndStop or setLevelInfo picks the panel and calls
 * Show, and TipState tells the shared handlers whether the running tween grows or shrinks the tip.
 * After a finished show, an optional coroutine waits two seconds and starts the animated hide,
 * which can end by dispatching HIDE_TIPCOMPLETED_EVENT.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Welrotec.Core.Events;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Animation;
using Welrotec.Core.Utils;
using Event = Welrotec.Core.Events.Event;
using Sprite = Welrotec.Core.Display.Sprite;
public class MultMsgTip : DisplayObjectContainer
{
    public DisplayObjectContainer NoMoreHumberTxt;
    public DisplayObjectContainer LevelObject;
    public DisplayObjectContainer LevelTxt;
    
    public GameScoreScript LevelNum;
    public DisplayObjectContainer FirstInfoTxt;
    public DisplayObjectContainer BounsHummerTxt;
    public DisplayObjectContainer UseHummberTxt;
    /// <summary>
    /// Created in init, so Show, Hide and Dispose need init to have run first.
    /// </summary>
    private Timer timer;

    private int HIDE_STATE = 1;
    private int SHOW_STATE = 0;
    /// <summary>
    /// Holds SHOW_STATE (0) or HIDE_STATE (1); Show and Hide set it before they restart the timer.
    /// </summary>
    private int TipState = 0;
    private ArrayList ShowArr;

    /// <summary>
    /// The current 1-based frame is 0 until the first gotoAndStop, so the first request always goes
    /// through.
    /// </summary>
    private int frame = 0;

    public const string SHOW_TIPCOMPLETED_EVENT  = "showTip_completed";
    public const string HIDE_TIPCOMPLETED_EVENT  = "hideTip_completed";
    /// <summary>
    /// Both flags are copied from Show's arguments and read only once the tween ends; Hide leaves
    /// them unchanged.
    /// </summary>
    private bool needHide = false;
    private bool needHideSendEvent = false;
    
    public MultMsgTip():base()
    {
    }
    public void init()
	{
        
        addChild(NoMoreHumberTxt, false);
        addChild(LevelObject, false);
        addChild(FirstInfoTxt, false);
        addChild(BounsHummerTxt, false);
        addChild(UseHummberTxt, false);
        // This order fixes the frame numbers: 1 NoMoreHumberTxt, 2 LevelObject, 3 FirstInfoTxt, 4
        // BounsHummerTxt, 5 UseHummberTxt.
        ShowArr = new ArrayList();
        ShowArr.Add(NoMoreHumberTxt);
        ShowArr.Add(LevelObject);
        ShowArr.Add(FirstInfoTxt);
        ShowArr.Add(BounsHummerTxt);
        ShowArr.Add(UseHummberTxt);
        Hashtable tmp_para;
        ImageText Text = stage.GetInstantiateObject("Font") as ImageText;
        LevelTxt.addChild(Text, true);
        tmp_para = new Hashtable();
        // Every label gets the same offset, width, sort layer and centre alignment; only the
        // parent panel and the string differ.
        tmp_para.Add("offY", -12f);
        tmp_para.Add("fontWidth", 12f);
        tmp_para.Add("sortLayer", "GroundLayer");
        tmp_para.Add("sortId", 1);
        tmp_para.Add("align", ImageText.alignCenter);
        Text.Init("font1", "LEVEL:", tmp_para);

        LevelNum.init();

        Text = stage.GetInstantiateObject("Font") as ImageText;
        NoMoreHumberTxt.addChild(Text, true);
        tmp_para = new Hashtable();
        tmp_para.Add("offY", -12f);
        tmp_para.Add("fontWidth", 12f);
        tmp_para.Add("sortLayer", "GroundLayer");
        tmp_para.Add("sortId", 1);
        tmp_para.Add("align", ImageText.alignCenter);
        Text.Init("font1", "No more hummer!!", tmp_para);

        Text = stage.GetInstantiateObject("Font") as ImageText;
        FirstInfoTxt.addChild(Text, true);
        tmp_para = new Hashtable();
        tmp_para.Add("offY", -12f);
        tmp_para.Add("fontWidth", 12f);
        tmp_para.Add("sortLayer", "GroundLayer");
        tmp_para.Add("sortId", 1);
        tmp_para.Add("align", ImageText.alignCenter);
        Text.Init("font1", "Smash all blocks to level up!!", tmp_para);

        Text = stage.GetInstantiateObject("Font") as ImageText;
        BounsHummerTxt.addChild(Text, true);
        tmp_para = new Hashtable();
        tmp_para.Add("offY", -12f);
        tmp_para.Add("fontWidth", 12f);
        tmp_para.Add("sortLayer", "GroundLayer");
        tmp_para.Add("sortId", 1);
        tmp_para.Add("align", ImageText.alignCenter);
        Text.Init("font1", "Bouns one hummer!!", tmp_para);

        Text = stage.GetInstantiateObject("Font") as ImageText;
        UseHummberTxt.addChild(Text, true);
        tmp_para = new Hashtable();
        tmp_para.Add("offY", -12f);
        tmp_para.Add("fontWidth", 12f);
        tmp_para.Add("sortLayer", "GroundLayer");
        tmp_para.Add("sortId", 1);
        tmp_para.Add("align", ImageText.alignCenter);
        Text.Init("font1", "User hummer smash single block!!", tmp_para);


		// One tween timer serves both directions; Show and Hide each set its easing, then reset
		// and restart it.
		timer = stage.GetObject().gameObject.AddComponent<Timer>();
        addChild(timer, true);
		timer.init(Timer.TYPE_TWEEN,0.4f,10000,null);
		timer.addEventListener(TimerEvent.TIMER,UpdateFrame);
		timer.addEventListener(TimerEvent.TIMER_COMPLETE,FrameCompleted);
        // Frame 2 only toggles panel visibility without calling Show, and Hide(0) then hides the
        // whole tip at once, so init leaves the tip invisible with the level panel selected.
        this.gotoAndStop(2, true);
        this.Hide(0);
	}
    /// <summary>
    /// Frame is 1-based. Asking for the frame already on screen does nothing, so it neither
    /// re-shows nor restarts the animation; once the tip is hidden, the same frame shows again.
    /// Frame 2 (the level display) only changes visibility, and setLevelInfo calls Show itself
    /// after it sets the number.
    /// </summary>
    public void gotoAndStop(int frame, bool hide = true, bool needHideEvent = false)
    {
        if (this.frame == frame && visible)
        {
            return;
        }
        this.frame = frame;
        for (int i = 0; i < ShowArr.Count; i++)
        {
            // i + 1 maps the zero-based list to frames; gotoAndStop(3) shows FirstInfoTxt and
            // hides the other four.
            if ((i + 1) == frame)
            {
                (ShowArr[i] as DisplayObjectContainer).visible = true;
                if(frame != 2)
                {
                    this.Show(hide, needHideEvent);
                }
            }
            else
            {
                (ShowArr[i] as DisplayObjectContainer).visible = false;
            }
        }
    }
    public void Hide(float times=0)
	{
        // Cancels a pending auto-hide so that its delayed Hide(1) cannot run after this call.
        StopCoroutine( "HideWindowHandle" );
		// Zero hides the tip at once. Any other value starts the animated hide, and the value
		// itself is not used as a duration.
		if(times == 0)
		{
			visible = false;
		}
		else
		{
			// The tip stays visible while it shrinks; FrameCompleted hides it when the tween ends.
			visible = true;
			timer.easetype = Sprite.EaseType.easeInBack;
			TipState = HIDE_STATE;
			timer.reset();
			timer.start();
		}
	}
    public void HideCompleted()
	{
		visible=false;
	}
    public void Show(bool hide, bool needHideEvent)
	{
        needHide = hide;
        needHideSendEvent = needHideEvent;
        // Stops an auto-hide still waiting from an earlier show, so showing the tip again restarts
        // the two-second hold.
        StopCoroutine("HideWindowHandle");
		if(!visible)
		{
			visible = true;
		}
		TipState = SHOW_STATE;
		// Starts at zero so the tip is not seen at full size before the first TIMER tick sets its
		// scale.
		scale = 0;
		timer.easetype = Sprite.EaseType.easeOutBack;
		timer.reset();
		timer.start();
	}
	public void UpdateFrame(Event e)
	{
		TimerEvent t_event = e.data as TimerEvent;
		Hashtable  t_para  = t_event.TimePara;
		// Percent must be stored as a boxed float, or the unboxing cast throws. At 0.25, a show
		// sets scale to 0.25 and a hide sets it to 0.75.
		float t_percent = (float)t_para["Percent"];
		if(TipState == HIDE_STATE)
		{
			scale = 1 - t_percent;
		}
		else
		{
			scale = t_percent;
		}
	}
	public void FrameCompleted()
	{
		if(TipState == HIDE_STATE)
		{
			visible = false;
            if (needHideSendEvent)
            {
                dispatchEvent(HIDE_TIPCOMPLETED_EVENT);
            }
		}
		else
		{
			// Sets the final scale to exactly 1, whatever value the last tick left.
			scale = 1;
			ShowCompleted();
		}
	}
	public void ShowCompleted()
	{
        if (needHide)
        {
            StartCoroutine("HideWindowHandle");
        }

	}
    private IEnumerator HideWindowHandle()
    {
        yield return new WaitForSeconds(2);
        this.Hide(1);
    }
    public void setLevelInfo(int level_num, bool hide = true, bool needHideEvent = false)
    {
        // Going through gotoAndStop hides the other panels. Its hide and event arguments do
        // nothing for frame 2; only the Show call below uses them.
        if (this.frame != 2)
        {
            this.gotoAndStop(2,true,false);
        }
        LevelNum.setNumber(level_num);
        Show(hide, needHideEvent);
    }
    
    public void Dispose()
	{
        StopCoroutine("HideWindowHandle");
        this.clearEvents();
		base.Dispose();
		Destroy(this.gameObject);
	}
}
