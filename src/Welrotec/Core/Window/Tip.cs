/*
 * Shows a short text toast on a bar built from a left cap, a stretched centre piece and a right
 * cap fitted to the text's width. Init adds the text and the pieces, sizes the bar, and hands over
 * to the inherited window Init. WindowsIn starts the DimissTime tween, whose completion calls
 * HideWindow, and WindowsOut disposes the tip.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Events;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Utils;

namespace Welrotec.Core.Window
{
    public class Tip : WindowsBase
    {
        public DisplayObject leftObj;
        public DisplayObject centerObj;
		public DisplayObject rightObj;
        public DisplayObjectContainer Text;
        
        private Timer DimissTime;
		private float center_width = 10;
		private float left_width = 25;
        private float right_width = 25;
        public Tip()
            : base()
        {
        }
        public void Init(string fontName,string txtstr,Hashtable Para)
        {
            addChild(Text, false);
            addChild(leftObj,false);
            addChild(centerObj,false);
            addChild(rightObj,false);

            rightObj.alpha = leftObj.alpha = centerObj.alpha = 0.8f;

			// The timer is created only once, so calling Init again reuses it.
			if(DimissTime == null)
			{
				DimissTime = stage.GetObject().gameObject.AddComponent<Timer>();
				addChild(DimissTime,true);
				DimissTime.init(Timer.TYPE_TWEEN, 1.3f, 1, null);
			}
            ImageText tipText = stage.GetInstantiateObject("Font") as ImageText;
            Text.addChild(tipText, true);
            tipText.Init(fontName, txtstr, Para);
            float textwidth = tipText.FontWidth;
            // center_width is the piece's base width, so text 120 wide gives a scaleX of 12.
            centerObj.scaleX = textwidth / center_width;
			
			// The caps move outward by half the text width plus half a cap: with text 120 wide,
			// the left cap moves by −72 and the right by +72.
			leftObj.x = leftObj.x - textwidth / 2 - left_width/2;
			rightObj.x = rightObj.x + textwidth / 2 + right_width/2;
            this.Init(25, null);
        }
        protected void WindowsIn()
        {
			DimissTime.addEventListener(TimerEvent.TIMER_COMPLETE ,WaitDissComplete);
			DimissTime.start();
        }
        public void WaitDissComplete()
        {
            // The listener is removed here because WindowsIn adds it again each time it runs.
            DimissTime.removeEventListener(TimerEvent.TIMER_COMPLETE, WaitDissComplete);
            this.HideWindow("test");
        }
        protected void WindowsOut(string Type)
        {
            this.Dispose();
        }
        public void Dispose()
        {
			DimissTime.Dispose();
			DimissTime = null;
            base.Dispose();
            Destroy(this.gameObject);
        }
        void OnDestroy()
        {
            if (!deleted)
            {
                this.Dispose();
            }
        }
    }
}
