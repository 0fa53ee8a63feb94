/*
 * Each DisplayObject converts pixel values to and from its transform through CoordinateSystem, so
 * pixel y is the negated local y. It keeps all its listeners in one dictionary, keyed by event
 * names or by "#" plus an id. The engine's Update and mouse messages go through the same dispatch
 * as the game's own events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welrotec.Core.Events;
using Event = Welrotec.Core.Events.Event;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// A thing on the display list, placed in pixels with y down relative to its parent while its
	/// transform holds engine units. It dispatches events to listeners registered by name or id,
	/// raises ENTER_FRAME every frame while anyone listens, and turns the engine's mouse messages into
	/// MouseEvents.
	/// </summary>
	public class DisplayObject : MonoBehaviour, IDispatcher
	{
		public bool deleted;
		/// <summary>
		/// When false, this object raises no mouse events of its own; MouseAllowed checks it first.
		/// </summary>
		public bool mouseEnabled = true;

		/// <summary>
		/// Unscaled size in pixels, set through SetSourceWidth and SetSourceHeight; width and
		/// height multiply it by the local scale.
		/// </summary>
		[SerializeField]
		private float sourceWidth;
		[SerializeField]
		private float sourceHeight;
		/// <summary>
		/// Starts fully opaque at 1; the alpha property only stores and returns it.
		/// </summary>
		private float alphaValue = 1;
		/// <summary>
		/// Keys never hold an empty list: Add creates a list together with its first handler, and
		/// Remove drops a list once it is empty. So ContainsKey means at least one listener.
		/// </summary>
		private Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

		public DisplayObject()
		{
		}

		//---------------------------------------------
		// place and size
		//---------------------------------------------
		public float x
		{
			// At the default 480 pixels over 4.8 units, a local x of 1.2 units reads as 120
			// pixels.
			get { return CoordinateSystem.UnityToFlash(transform.localPosition.x); }
			set { transform.localPosition = new Vector3(CoordinateSystem.FlashToUnity(value), transform.localPosition.y, transform.localPosition.z); }
		}

		public float y
		{
			// Negated because pixels grow downward; a local y of -2 units reads as 200 pixels.
			get { return -CoordinateSystem.UnityToFlash(transform.localPosition.y); }
			set { transform.localPosition = new Vector3(transform.localPosition.x, -CoordinateSystem.FlashToUnity(value), transform.localPosition.z); }
		}

		public void SetFlashPostion(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float scaleX
		{
			get { return transform.localScale.x; }
			set { transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z); }
		}

		public float scaleY
		{
			get { return transform.localScale.y; }
			set { transform.localScale = new Vector3(transform.localScale.x, value, transform.localScale.z); }
		}

		public float scale
		{
			get { return transform.localScale.x; }
			// Sets x and y together and leaves z; the getter returns x alone, which differs from
			// scaleY once that is set separately.
			set { transform.localScale = new Vector3(value, value, transform.localScale.z); }
		}

		public float alpha
		{
			get { return alphaValue; }
			set { alphaValue = value; }
		}

		public bool visible
		{
			get { return gameObject.activeSelf; }
			// Deactivating the GameObject also hides its children and stops Update, so ENTER_FRAME
			// listeners pause while it is hidden.
			set { gameObject.SetActive(value); }
		}

		public void SetSourceWidth(float w)
		{
			sourceWidth = w;
		}

		public void SetSourceHeight(float h)
		{
			sourceHeight = h;
		}

		public float width
		{
			// Local scale only: a source width of 220 at scaleX 0.5 gives 110, whatever the
			// parents' scale.
			get { return sourceWidth * scaleX; }
		}

		public float height
		{
			get { return sourceHeight * scaleY; }
		}

		/// <summary>The pointer, in this object's pixels.</summary>
		public float mouseX
		{
			// The screen pixel is turned into engine units, then into this object's local space,
			// then back into pixels.
			get { return CoordinateSystem.UnityToFlash(transform.InverseTransformPoint(CoordinateSystem.ScreenToUnity(Input.mousePosition)).x); }
		}

		public float mouseY
		{
			get { return -CoordinateSystem.UnityToFlash(transform.InverseTransformPoint(CoordinateSystem.ScreenToUnity(Input.mousePosition)).y); }
		}

		//---------------------------------------------
		// display list
		//---------------------------------------------
		public DisplayObjectContainer parent
		{
			// Null when the transform parent has no container; this ends the walk in MouseAllowed.
			get { return transform.parent == null ? null : transform.parent.GetComponent<DisplayObjectContainer>(); }
		}

		public Stage stage
		{
			get { return Stage.instance; }
		}

		public GameStage root
		{
			get { return Stage.instance as GameStage; }
		}

		/// <summary>Marks the object gone, drops its listeners and takes it off its parent.</summary>
		public void Dispose()
		{
			// Clearing the listeners stops any ENTER_FRAME work. This version leaves the
			// GameObject in place, unlike the container's Dispose.
			deleted = true;
			clearEvents();
			transform.SetParent(null, false);
		}

		//---------------------------------------------
		// events
		//---------------------------------------------
		private void Update()
		{
			// Without a listener, no Event object is built each frame.
			if (listeners.ContainsKey(Event.ENTER_FRAME))
			{
				dispatchEvent(Event.ENTER_FRAME);
			}
		}

		private void OnMouseDown()
		{
			if (MouseAllowed())
			{
				dispatchEvent(MouseEvent.MOUSE_DOWN);
			}
		}

		private void OnMouseUp()
		{
			if (MouseAllowed())
			{
				dispatchEvent(MouseEvent.MOUSE_UP);
			}
		}

		private bool MouseAllowed()
		{
			if (!mouseEnabled)
			{
				return false;
			}
			// Any container above with mouseChildren off blocks the event, however far up it is.
			for (DisplayObjectContainer p = parent; p != null; p = p.parent)
			{
				if (!p.mouseChildren)
				{
					return false;
				}
			}
			return true;
		}

		private static string Key(int eventID)
		{
			// Id 3 becomes "#3", so an id and the name "#3" share one list.
			return "#" + eventID;
		}

		private void Add(string key, Delegate handler)
		{
			if (!listeners.ContainsKey(key))
			{
				listeners[key] = new List<Delegate>();
			}
			// A handler added twice is stored once, so it runs once per dispatch.
			if (!listeners[key].Contains(handler))
			{
				listeners[key].Add(handler);
			}
		}

		private void Remove(string key, Delegate handler)
		{
			if (listeners.ContainsKey(key))
			{
				listeners[key].Remove(handler);
				// Dropping the empty list makes Update stop raising ENTER_FRAME.
				if (listeners[key].Count == 0)
				{
					listeners.Remove(key);
				}
			}
		}

		public void addEventListener(string eventName, EventHandlerFunction handler) { Add(eventName, handler); }
		public void addEventListener(int eventID, EventHandlerFunction handler) { Add(Key(eventID), handler); }
		public void addEventListener(string eventName, DataEventHandlerFunction handler) { Add(eventName, handler); }
		public void addEventListener(int eventID, DataEventHandlerFunction handler) { Add(Key(eventID), handler); }
		public void removeEventListener(string eventName, EventHandlerFunction handler) { Remove(eventName, handler); }
		public void removeEventListener(int eventID, EventHandlerFunction handler) { Remove(Key(eventID), handler); }
		public void removeEventListener(string eventName, DataEventHandlerFunction handler) { Remove(eventName, handler); }
		public void removeEventListener(int eventID, DataEventHandlerFunction handler) { Remove(Key(eventID), handler); }

		public void dispatchEvent(int eventID) { dispatch(Key(eventID), null); }
		public void dispatchEvent(int eventID, object data) { dispatch(Key(eventID), data); }
		public void dispatchEvent(string eventName) { dispatch(eventName, null); }
		public void dispatchEvent(string eventName, object data) { dispatch(eventName, data); }
		public void dispatch(int eventID) { dispatch(Key(eventID), null); }
		public void dispatch(int eventID, object data) { dispatch(Key(eventID), data); }
		public void dispatch(string eventName) { dispatch(eventName, null); }

		/// <summary>Calls the listeners registered when the dispatch starts, in the order they were added.</summary>
		public void dispatch(string eventName, object data)
		{
			List<Delegate> handlers;
			if (!listeners.TryGetValue(eventName, out handlers))
			{
				return;
			}
			Event e = new Event(eventName, this, data);
			// The snapshot lets handlers remove themselves or others mid-dispatch, as countUp does
			// through setNumber. A handler removed this way still runs in the current pass.
			foreach (Delegate handler in handlers.ToArray())
			{
				// Parameterless handlers get nothing; the others get the Event carrying the name,
				// this object and the data.
				if (handler is EventHandlerFunction)
				{
					((EventHandlerFunction)handler)();
				}
				else
				{
					((DataEventHandlerFunction)handler)(e);
				}
			}
		}

		public void clearEvents()
		{
			// Removes every handler for every event, including ENTER_FRAME.
			listeners.Clear();
		}
	}
}
