/*
 * Pages through the SwipeOne prefabs in pagesLink one at a time, using previous and next buttons.
 * Each flip puts a fresh holder for the new page into roadParent, one design width off to the side
 * the page comes from. It then tweens roadParent by that width so the new page slides into place.
 * ChangePageComplete then disposes the old holder, zeroes the positions and sets flipReady.
 * flipReady stays false from the start of a flip until that callback, so button presses in between
 * are ignored. Init must run first: it creates roadParent, shows page 1 and subscribes the
 * buttons.
 */
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
public class SwipePages : AdapteInterface
{
    public SwipeOne[] pagesLink;
    public SimpleButton flipPrev;
    public SimpleButton flipNext;
    /// <summary>
    /// Page numbers are 1-based; page n is instantiated from pagesLink[n - 1].
    /// </summary>
    private int curPageNum = 1;
    private int totalPage;
    private bool flipReady = false;
    private bool prevEnable = true;
    private bool nextEnable = true;
    private DisplayObjectContainer roadParent;
    private DisplayObjectContainer beforepageObject;
    private DisplayObjectContainer curentpageObject;

    public SwipePages()
        : base()
    {
    }

    void Start()
    {
        this.Adaptation();
    }
    public void Adaptation()
    {
        base.Adaptation();
    }
    public void Init()
	{
        // Init needs at least one entry in pagesLink, since page 1 is built from index 0.
        this.totalPage = this.pagesLink.Length;
        roadParent = stage.GetObject().AddComponent<DisplayObjectContainer>();
        addChild(roadParent, true);
        roadParent.name = "roadParent";
        this.flipPrev.gameObject.SetActive(true);
        this.flipNext.gameObject.SetActive(true);
        this.flipPage("init");
        this.flipPrev.addEventListener(MouseEvent.MOUSE_UP, PrevPageHandle);
        this.flipNext.addEventListener(MouseEvent.MOUSE_UP, NextPageHandle);
	}
    public void PrevPageHandle()
    {
        this.stage.Sound.PlaySound(GameConfig.ButtonClip,0.5f,0f,0f);
        this.PrevPage();
    }
    public void NextPageHandle()
    {
        print("NextPageHandle");
        this.stage.Sound.PlaySound(GameConfig.ButtonClip, 0.5f, 0f, 0f);
        this.NextPage();
    }
    public void NextPage()
    {
        if (this.flipReady && this.nextEnable)
        {
            print("NextPage");
            this.flipPage("next");
        }
    }
    public void PrevPage()
    {
        if (this.flipReady && this.prevEnable)
        {
            this.flipPage("prev");
        }
    }
    private void flipPage(string type)
    {
        this.flipReady = false;
        // The old holder is kept until the tween ends, so both pages move together with roadParent
        // during the slide.
        this.beforepageObject = this.curentpageObject;
        this.curentpageObject = null;
        this.curentpageObject = stage.GetObject().AddComponent<DisplayObjectContainer>();
        roadParent.addChild(curentpageObject, true);
        if (type.Equals("init"))
        {
            this.curPageNum = 1;
        }
        else if (type.Equals("next"))
        {
            this.curPageNum = this.curPageNum + 1;
            // Trace for next: the new holder sits at +W and roadParent moves from 0 to −W, so the
            // new page ends at x 0 and the old one at −W. ChangePageComplete then sets both
            // roadParent and the new holder to 0, which leaves the page where it is.
            this.curentpageObject.x = CoordinateSystem.Flash_DesignWidth;
        }
        else if (type.Equals("prev"))
        {
            this.curPageNum = this.curPageNum - 1;
            this.curentpageObject.x = -CoordinateSystem.Flash_DesignWidth;
        }
        // With 3 pages, page 1 disables prev and page 3 disables next; a disabled button is also
        // hidden below.
        this.prevEnable = this.curPageNum > 1;
        this.nextEnable = this.curPageNum < this.totalPage;
        SwipeOne tmpObject = Instantiate(this.pagesLink[this.curPageNum - 1]);
        curentpageObject.addChild(tmpObject, true);
        ReflectionHolder.doReflection(null,tmpObject,null,"Init",null);
        this.flipPrev.gameObject.SetActive(this.prevEnable);
        this.flipNext.gameObject.SetActive(this.nextEnable);
        if (type.Equals("init"))
        {
            // The first page needs no slide, so completion runs at once and sets flipReady.
            this.ChangePageComplete();
        }
        else if (type.Equals("next"))
        {
            // Names ChangePageComplete on this object as the tween's completion callback.
            uTween.MoveTo(roadParent, uTween.Hash("x", -CoordinateSystem.Flash_DesignWidth, "time", 0.5f, "oncomplete", "ChangePageComplete","oncompletetarget",this.gameObject));
        }
        else if (type.Equals("prev"))
        {
            uTween.MoveTo(roadParent, uTween.Hash("x", CoordinateSystem.Flash_DesignWidth, "time", 0.5f, "oncompletetarget",this.gameObject, "oncomplete", "ChangePageComplete"));
        }
    }
    public void ChangePageComplete()
    {
        if (this.beforepageObject != null)
        {
            this.beforepageObject.Dispose();
            this.beforepageObject = null;
        }
        this.roadParent.x = 0f;
        this.roadParent.y = 0f;
        this.curentpageObject.x = 0f;
        this.curentpageObject.y = 0f;
        this.flipReady = true;
    }
    public void Dispose()
	{
	    base.Dispose();
	    Destroy(this.gameObject);
	}
    void OnDestroy() {
        if (!deleted) { 
            this.Dispose();
        }
    }
}
