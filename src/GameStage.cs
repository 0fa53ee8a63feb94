using UnityEngine;
using Welrotec.Core.Events;
/************
 * 这个类很简单，不用修改太多
 * ***********/

public class GameStage : Welrotec.Core.Display.Stage
{

	public GameStage()
	{ }
	
	 /// <summary>
	 /// Unity calls Start once before the first frame; the stage sets itself up from here.
	 /// </summary>
	 void Start () 
	{
		Init();
	}
}
