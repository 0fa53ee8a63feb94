/*
 * Builds a popup by stacking rows described by a list of poppara entries, then centres the stack
 * and opens the window. Init instantiates one row prefab per entry according to its type and adds
 * it as a child. It places each row at the running height init_y and then grows init_y by that
 * row's height. Rows of types 1 to 3 also get Popup_Root set to this popup. DoButtonHandle
 * switches to easeInBack before calling HideWindow, WindowsOut forwards a type string to
 * root.PopUpCloseHandle, and Dispose disposes each row before destroying the popup.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Events;
using Welrotec.Core.Display;
using Welrotec.Core.Window;

public class Popup : WindowsBase {
    public wintop wintop_link;
    public wintopMess wintopMess_link;
    public wincenterbutton wincenterbutton_link;
    public winButtomButton winButtomButton_link;
    public winImageload winImageload_link;
    /// <summary>
    /// Holds the rows in creation order; Dispose walks this list, so it needs Init to have run
    /// first.
    /// </summary>
    private ArrayList ObjAry;

    private int window_width = 220;
    private int window_height;

    private float init_x;
    /// <summary>
    /// The running bottom of the stack starts at 0 and is never reset by Init, so a second Init
    /// would stack its rows below the height reached by the first.
    /// </summary>
    private float init_y;
    public Popup()
        : base()
    { 
    }
    public void Init(ArrayList popAry)
	{
		// Sizes the collider to the full clip area. GetComponent returns null when the object has
		// no BoxCollider2D, and this line then throws.
		gameObject.GetComponent<BoxCollider2D>().size = new Vector2(CoordinateSystem.Unity_Clip_Width,CoordinateSystem.Unity_Clip_Height);
		
        ObjAry = new ArrayList();
        for(int i=0;i<popAry.Count;i++)
        {
            poppara tmppara = popAry[i] as poppara;
            // Types 0 to 4 select the row prefab, and an entry of any other type adds nothing. An
            // entry that is not a poppara makes tmppara null and throws here.
            if (tmppara.type == 0)
            {
                wintop tmpTop = Instantiate(wintop_link);
                this.addChild(tmpTop, true);
                tmpTop.y = init_y;
                // Example: rows of heights 40 and 60 land at y 0 and y 40, which leaves init_y at
                // 100.
                init_y = init_y + tmpTop.height;
                Hashtable tmpHash = new Hashtable();
                // Type 0 rows get only the title id; types 1 to 3 also get ButtonName.
                tmpHash.Add("title_id", tmppara.title_id);
                tmpTop.init(tmpHash);
                ObjAry.Add(tmpTop);
            }
            else if (tmppara.type == 1)
            {
                wintopMess tmpTop = Instantiate(wintopMess_link);
                this.addChild(tmpTop, true);
                tmpTop.y = init_y;
                init_y = init_y + tmpTop.height;
                Hashtable tmpHash = new Hashtable();
                tmpHash.Add("title_id", tmppara.title_id);
                tmpHash.Add("ButtonName", tmppara.ButtonName);
                tmpTop.Popup_Root = this;
                tmpTop.init(tmpHash);
                ObjAry.Add(tmpTop);
            }
            else if (tmppara.type == 2)
            {
                wincenterbutton tmpTop = Instantiate(this.wincenterbutton_link);
                this.addChild(tmpTop, true);
                tmpTop.y = init_y;
                init_y = init_y + tmpTop.height;
                Hashtable tmpHash = new Hashtable();
                tmpHash.Add("title_id", tmppara.title_id);
                tmpHash.Add("ButtonName", tmppara.ButtonName);
                tmpTop.Popup_Root = this;
                tmpTop.init(tmpHash);
                ObjAry.Add(tmpTop);
            }
            else if (tmppara.type == 3)
            {
                winButtomButton tmpTop = Instantiate(this.winButtomButton_link);
                this.addChild(tmpTop, true);
                tmpTop.y = init_y;
                init_y = init_y + tmpTop.height;
                Hashtable tmpHash = new Hashtable();
                tmpHash.Add("title_id", tmppara.title_id);
                tmpHash.Add("ButtonName", tmppara.ButtonName);
                tmpTop.Popup_Root = this;
                tmpTop.init(tmpHash);
                ObjAry.Add(tmpTop);
            }
            else if (tmppara.type == 4)
            {
                winImageload tmpTop = Instantiate(this.winImageload_link);
                this.addChild(tmpTop, true);
                // Unlike the other types, this row's y also adds parent.y; init_y still grows by
                // the row's height alone.
                tmpTop.y = parent.y + init_y;
                init_y = init_y + tmpTop.height;
                Hashtable tmpHash = new Hashtable();
                tmpTop.init(tmpHash);
                ObjAry.Add(tmpTop);
            }
        }
        // Centres the stack. x moves left by half of window_width, and y moves
        // up by half the total height rounded up. Example: a total of 151 shifts by 76.
        for (int i = 0; i < ObjAry.Count; i++)
        {
            DisplayObject tmpDisplayObject = ObjAry[i] as DisplayObject;
            // Integer division gives 220 / 2 = 110, so every row moves 110 to the left.
            tmpDisplayObject.x = (tmpDisplayObject.x - window_width / 2);
            // With init_y at 100, rows at 0 and 40 move to -50 and -10.
            tmpDisplayObject.y = tmpDisplayObject.y - Mathf.Ceil(init_y / 2);
        }
        this.easetype = Welrotec.Core.Display.Sprite.EaseType.easeOutBack;
        this.Init(0, null);
	}
    public void DoButtonHandle(string Name)
    {
        this.easetype = Welrotec.Core.Display.Sprite.EaseType.easeInBack;
        this.HideWindow(Name);
    }
    protected void WindowsOut(string Type)
    {
        root.PopUpCloseHandle(Type);
    }
    public void Dispose() { 
	    for(int i=0;i<ObjAry.Count;i++)
	    {
	        if (ObjAry[i] is wintop)
	        {
	            wintop tmpTop = ObjAry[i] as wintop;
	            tmpTop.Dispose();
	        }
	        else if (ObjAry[i] is wintopMess)
	        {
	            wintopMess tmpTop = ObjAry[i] as wintopMess;
	            tmpTop.Dispose();
	        }
	        else if (ObjAry[i] is wincenterbutton)
	        {
	            wincenterbutton tmpTop = ObjAry[i] as wincenterbutton;
	            tmpTop.Dispose();
	        }
	        else if (ObjAry[i] is winButtomButton)
	        {
	            winButtomButton tmpTop = ObjAry[i] as winButtomButton;
	            tmpTop.Dispose();
	        }
            else if(ObjAry[i] is winImageload){
	            winImageload tmpTop = ObjAry[i] as winImageload;
	            tmpTop.Dispose();
	        }
	    }
        ObjAry = null;
		base.Dispose();
		Destroy(this.gameObject);
	}
}
