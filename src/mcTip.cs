/*
 * A score number that pops out and falls under gravity. init creates the number child and a random
 * sideways speed; setData sets the value and position and starts numFly, which disposes the popup
 * once y passes 800.
 */
using System;
using UnityEngine;
using Welrotec;
using Welrotec.Core.Events;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core;

public class mcTip :DisplayObjectContainer
{
	public GameScoreScript Num_link;
	
	private GameScoreScript NumObject;
	private float dx;
	private float dy;
	
	public mcTip()
	{
	}
	
	public void init()
	{
		// dx is 2 times the sine of a random angle, so it lies between -2 and 2.
		dx = Mathf.Sin(UnityEngine.Random.Range(0f,360f)*Mathf.PI/180)*2;
		dy = -25;
		
		NumObject = UnityEngine.Object.Instantiate(Num_link);
		addChild(NumObject);
		NumObject.x = 0;
		NumObject.y = 0;
		NumObject.init();
	}
	
	public void setData(int Num,float xx,float yy)
	{
		NumObject.setNumber(Num);
		x = xx;
		y = yy;
		
		addEventListener(Welrotec.Core.Events.Event.ENTER_FRAME,numFly );
	}
	
	public void numFly()
	{
		// Adding 0.98 each frame to a starting dy of -25 makes the popup rise for about 25 frames
		// before it falls.
		dy+=0.98f;
		y+=dy;
		x+=dx;
		
		if(y>800)Dispose();
	}

	public void Dispose()
	{
		clearEvents();
		base.Dispose();
		UnityEngine.Object.Destroy(gameObject);
	}
}
