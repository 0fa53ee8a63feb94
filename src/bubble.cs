/*
 * A floating display object that rises from below the screen, drifts side to side, and then
 * removes itself. init picks a random start position, speed and horizontal bounds. setType builds
 * the content for "ltip" (the text "Level" plus a number), "superpop" or "complete", and starts
 * the per-frame handler. enterFramehandle moves the bubble by dx and dy, bounces it between
 * bianMin and bianMax, and disposes it once it rises above y = -50.
 */
using System;
using System.Collections;
using Welrotec;
using Welrotec.Core.Events;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core;

public class bubble : DisplayObjectContainer {
	public GameScoreScript Num_link;
	public DisplayObject superPop_link;
	public DisplayObject Completed_link;
	
	private DisplayObjectContainer txt;
	private float dx = 1;
	private float dy = -2;
	private float bianMin = 50;
	private float bianMax = 350;
	public bubble() {
		
	}
	
	public void init() {
		// The integer Range excludes its upper bound, so x starts between 50 and 449.
		x = 50+UnityEngine.Random.Range(0,400);
		y = 800;
		
		// Upward speed is 5 to 9 per frame.
		dy = -(5+UnityEngine.Random.Range(0,5));
		
		// Picks a direction at random, with a sideways speed of 2 or 3.
		if(UnityEngine.Random.Range(0,2)==0)
		{
			dx = -(2+UnityEngine.Random.Range(0,2));
		}else 
		{
			dx = 2+UnityEngine.Random.Range(0,2);
		}
		
		// r from 0 to 99 gives a left bound of 1 to 100 and a right bound of 381 to 480.
		bianMin = 50+(50-UnityEngine.Random.Range(0,100));
		bianMax = 430+(50-UnityEngine.Random.Range(0,100));
	}
	
	public void setType(string type,int levelNum) 
	{
		gotoAndStop(type,levelNum);
		// The bubble starts moving only once this listener is added.
		addEventListener(Event.ENTER_FRAME,enterFramehandle);
	}
	public void gotoAndStop(string type,int num = 0)
	{
		if(type == "ltip")
		{
			txt = stage.GetObject().gameObject.AddComponent<Welrotec.Core.Display.DisplayObjectContainer>();
			addChild(txt);
			txt.name="txt";
			txt.x = 0;
			txt.y = -5;
			
			Welrotec.Core.Fonts.ImageText txtobject = stage.GetInstantiateObject("Font") as ImageText;
			txt.addChild(txtobject);
			
			Hashtable ht = new Hashtable();
			ht.Add("offY",-18f);
			ht.Add("fontWidth",16f);
			ht.Add("sortLayer","GroundLayer");
			ht.Add("sortId",5);
			ht.Add("align",ImageText.alignCenter);
			txtobject.Init("font1","Level",ht);
			
			GameScoreScript txtbottom = UnityEngine.Object.Instantiate(Num_link);
			addChild(txtbottom);
			txtbottom.x = 0;
			txtbottom.y = 20;
			txtbottom.init();
			txtbottom.setNumber(num);
		}
		else if(type == "superpop")
		{
			DisplayObject superPopObject = UnityEngine.Object.Instantiate(superPop_link);
			addChild(superPopObject);
			superPopObject.x = 0;
			superPopObject.y = 0;
		}
		else if(type == "complete")
		{
			DisplayObject completedObject = UnityEngine.Object.Instantiate(Completed_link);
			addChild(completedObject);
			completedObject.x = 0;
			completedObject.y = 0;
		}
	}
	
	public void enterFramehandle() 
	{
			x += dx;
			y += dy;
			
			// Using Math.Abs fixes the sign, so the bubble cannot flip back and forth while it is
			// still past a bound.
			if(x > bianMax)dx = Math.Abs(dx)*-1;
			if(x < bianMin)dx = Math.Abs(dx);
			
			if(y < -50)
			{
				clearEvents();
				Dispose();
			}
	}
	public void Dispose()
	{
		clearEvents();
		base.Dispose();
		UnityEngine.Object.Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		// The deleted check stops Dispose from running a second time when the object was already
		// disposed.
		if(deleted==false)Dispose();
	}
}
