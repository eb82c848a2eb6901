using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a press, drag and release on this object into a tap, a swipe or a drag. A tap goes to
/// Game.i().OnTouchUp and the ITouchReceiver here; a move past maxSwipMagnitude is a swipe for
/// the receiver; a dragable object (or its copy) follows the pointer and reports to the sage.
/// </summary>
public class Touchable : MonoBehaviour
{
	public string tapEvent;
	public string tapEventV1;
	public AudioClip tapAudioClip;
	public bool isTapable = true;
	public bool isDragable;
	public bool duplicateOnTouchDown;
	public float maxSwipMagnitude = 10;
	public Swip swip;

	private static List<Touchable> touched = new List<Touchable>();
	private bool dragging;
	private ITouchReceiver receiver;
	private Vector3 grabOffset;

	public bool IsTapEvent(string e)
	{
		return e.Equals(tapEvent);
	}

	public static void ReleaseAllSwips()
	{
		foreach (Touchable t in touched)
		{
			t.swip = null;
		}
		touched.Clear();
	}

	void OnMouseDown()
	{
		if (!enabled)
		{
			return;
		}
		Vector3 p = TouchInput.WorldPoint();
		touched.Add(this);
		receiver = GetComponent(typeof(ITouchReceiver)) as ITouchReceiver;
		dragging = isDragable;
		Touchable target = this;
		if (dragging && duplicateOnTouchDown)
		{
			GameObject copy = Instantiate(gameObject) as GameObject;
			copy.transform.parent = transform.parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			target = copy.GetComponent<Touchable>();
			target.duplicateOnTouchDown = false;
			App.app.sage.OnDuplicate(gameObject, target);
		}
		swip = new Swip(target, p);
		grabOffset = target.transform.position - p;
	}

	void OnMouseDrag()
	{
		if (swip == null || !PointerMoved())
		{
			return;
		}
		if (dragging)
		{
			Transform t = swip.touchable.transform;
			// A body with physics is moved by the sage in OnDragStep.
			if (t.GetComponent<Rigidbody2D>() == null)
			{
				t.position = new Vector3(swip.lastPosition.x + grabOffset.x, swip.lastPosition.y + grabOffset.y, t.position.z);
			}
			App.app.sage.OnDragStep(swip);
			return;
		}
		if (receiver != null)
		{
			receiver.TouchUpdate(this);
		}
	}

	void OnMouseUp()
	{
		if (swip == null)
		{
			return;
		}
		PointerMoved();
		touched.Remove(this);
		if (dragging)
		{
			App.app.sage.OnTouchUp(swip);
		}
		else if (swip.Magnitude() > maxSwipMagnitude)
		{
			if (receiver != null)
			{
				receiver.SwipBy(this);
			}
		}
		else
		{
			if (receiver != null)
			{
				receiver.OnTouchUp(this);
			}
			if (isTapable)
			{
				Game.i().OnTouchUp(this);
			}
		}
		swip = null;
	}

	private bool PointerMoved()
	{
		Vector3 p = TouchInput.WorldPoint();
		if (p == swip.lastPosition)
		{
			return false;
		}
		swip.MoveTo(p);
		return true;
	}
}
