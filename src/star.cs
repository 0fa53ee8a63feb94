/*
 * A star display object whose init creates a MovieClip child, draws it on the "GroundLayer"
 * sorting layer at order 4, and stops on a random frame.
 */
using System;
using UnityEngine;
using Welrotec;
using Welrotec.Core.Events;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core;

public class star :DisplayObjectContainer
{
	public MovieClip starMc_link;
	
	[HideInInspector]
	public float xmov;
	[HideInInspector]
	public float ymov;
	[HideInInspector]
	public float rot;
	[HideInInspector]
	public int myDir;
	
	private MovieClip starMcObject;
	
	public star()
	{
	}
	public void init()
	{
		starMcObject = UnityEngine.Object.Instantiate(starMc_link);
		addChild(starMcObject);
		starMcObject.x = 0;
		starMcObject.y = 0;
		
		starMcObject.init(1,3);
		starMcObject.gameObject.renderer.sortingLayerName = "GroundLayer";
		starMcObject.gameObject.renderer.sortingOrder = 4;
		// The integer Range excludes 4, so the frame is 1, 2 or 3.
		starMcObject.gotoAndStop(UnityEngine.Random.Range(1,4));	
	}
}
