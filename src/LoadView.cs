/*
 * Spins a loading graphic: init places the view and hooks DoHandle to the enter-frame event, which
 * turns Load_mc about the z axis by rotate_rate degrees per event until Dispose clears the
 * listeners and destroys the object.
 */
using UnityEngine;
using Welrotec.Core.Events;
using Welrotec.Core.Utils;
using Welrotec.Core.Animation;
using Welrotec.Core.Display;
using LitJson;
using Event = Welrotec.Core.Events.Event;
public class LoadView : DisplayObject {
    public GameObject Load_mc;
    private int angle;
    private int rotate_rate = 12;

    public LoadView()
        : base() {
    }

	public void init(float tmp_x, float tmp_y)
	{
        this.SetFlashPostion(tmp_x, tmp_y);
        start();
	}

    public void start() {
        this.addEventListener(Event.ENTER_FRAME, DoHandle);
    }
    public void DoHandle() {
        angle = angle + rotate_rate;

        // Keeps the angle between 1 and 360. For example, 348 + 12 gives 360, which is kept, and
        // the next event's 372 becomes 12.
        if (angle > 360) {
            angle = angle - 360;
        }
        Load_mc.transform.eulerAngles = new Vector3(0, 0, angle);
    }
    public void Dispose() {
        this.clearEvents();
		base.Dispose();
		Destroy(this.gameObject);
    }
    void OnDestroy() {
        if (!this.deleted) {
            this.Dispose();
        }
    }

}
