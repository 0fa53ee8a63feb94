/*
 * A container that shows one prize graphic chosen by number. Its hidden fields hold movement and
 * prize state that this class never reads itself.
 */
using System;
using UnityEngine;
using Welrotec;
using Welrotec.Core.Events;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core;

public class prize :DisplayObjectContainer
{
	public DisplayObject[] prizes_link;
	
	private	DisplayObject prizesObject;
	
	[HideInInspector]
	public float xmov;
	[HideInInspector]
	public float ymov;
	[HideInInspector]
	public float xTarg;
	[HideInInspector]
	public float yTarg;
	[HideInInspector]
	public float rot;
	[HideInInspector]
	public bool 	amPart;
	[HideInInspector]
	public int myDir;
	[HideInInspector]
	public int myPrize = -1;
	
	public prize()
	{
	}
	
	public void init()
	{
		
	}
	
	/// <summary>
	/// Disposes any previous graphic before making a new one. type is 1-based, so type 1 uses
	/// prizes_link[0].
	/// </summary>
	public void gotoAndStop(int type)
	{
		if(prizesObject!=null)
		{
			prizesObject.Dispose();
			prizesObject = null;
		}
		prizesObject = UnityEngine.Object.Instantiate(prizes_link[type-1]);
		addChild(prizesObject);
		prizesObject.x = 0;
		prizesObject.y = 0;
	}
}	
