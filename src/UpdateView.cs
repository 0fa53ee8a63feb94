/*
 * Shows a background, text and a spinning LoadView while the game config JSON is read over HTTP.
 * init blocks stage input through mouseChildren and starts the read. loadCompletedHandle or
 * loadErrorHandle then restores input, reports 1 or 0 to stage.loadConfigCompleted and disposes
 * the spinner. The error path also opens a network error window.
 */
using UnityEngine;
using Welrotec.Core.Events;
using Welrotec.Core.Utils;
using Welrotec.Core.Animation;
using Welrotec.Core.Display;
using LitJson;
using Event = Welrotec.Core.Events.Event;
public class UpdateView : DisplayObjectContainer {
    public LoadView Loading_Link;
    private LoadView Loading_object;
    public DisplayObject UpdateTxt;
    public DisplayObject Bg;
    private UHttp Http;
    public UpdateView()
        : base()
    {
    }
    public void init()
	{
        addChild(Bg, false);
        addChild(UpdateTxt, false);
        Loading_object = Instantiate(Loading_Link);
        addChild(Loading_object, false);
        Loading_object.init(0f,-100f);
        this.stage.mouseChildren = false;
        Http = stage.GetObject().gameObject.AddComponent<UHttp>();
        Http.transform.parent = this.transform;
        Http.addEventListener(UHttp.EVENT_HTTP_LOCDCOMPLTE, loadCompletedHandle);
        Http.addEventListener(UHttp.EVENT_HTTP_ERROR, loadErrorHandle);
        // The address is TxtServiceHost followed by ConfigFilePath, both taken from GameData.
        Http.Read(GameData.getInstance().config_json_name, UHttp.json, false, false, GameData.getInstance().TxtServiceHost + GameData.getInstance().ConfigFilePath);
	}
    public void loadCompletedHandle(Event C_Data) {
        this.stage.mouseChildren = true;
        this.stage.loadConfigCompleted(1);
        // Clearing the field means the spinner is disposed only once, even if both handlers run.
        if (Loading_object != null)
        {
            Loading_object.Dispose();
            Loading_object = null;
        }
    }
    public void loadErrorHandle() {
        this.stage.mouseChildren = true;
        this.stage.loadConfigCompleted(0);
        if (Loading_object != null) {
            Loading_object.Dispose();
            Loading_object = null; 
        }
        GameData.getInstance().ShowWindows("Network Error", "Please open the network to Update More game levels!");
       
    }
    public void Dispose()
    {
        // Http is created in init, so Dispose needs init to have run.
        Http.Dispose();
	    base.Dispose();
	    Destroy(this.gameObject);
	}
}
