// Stand-in for NGUI's UIScrollView: dragging moves the panel's object along its axis; ResetPosition puts it back.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public OnDragNotification onDragFinished;

	bool mPressed;
	bool mDragged;
	bool mStartKnown;
	Vector3 mStartPos;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	// The start position is taken once the scene is built: at Start, or at the first move if earlier.
	void Start()
	{
		RememberStart();
	}

	void RememberStart()
	{
		if (mStartKnown) return;
		mStartKnown = true;
		mStartPos = transform.localPosition;
	}

	/// <summary>Moves the content back to where it started (the top / left of the list).</summary>
	public void ResetPosition()
	{
		RememberStart();
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		MoveRelative(mStartPos - transform.localPosition);
	}

	/// <summary>Moves the object and shifts the panel's clip the other way, as NGUI does.</summary>
	public void MoveRelative(Vector3 relative)
	{
		RememberStart();
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
			p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
	}

	public void Press(bool pressed)
	{
		RememberStart();
		if (pressed)
		{
			mPressed = true;
			mDragged = false;
			SpringPanel sp = GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
		}
		else if (mPressed)
		{
			mPressed = false;
			if (mDragged && onDragFinished != null) onDragFinished();
			mDragged = false;
		}
	}

	/// <summary>Moves by the current touch's delta along the allowed axis while pressed.</summary>
	public void Drag()
	{
		if (!mPressed || UICamera.currentTouch == null) return;
		Vector2 d = UICamera.currentTouch.delta;
		Vector3 move;
		if (movement == Movement.Horizontal) move = new Vector3(d.x, 0f, 0f);
		else if (movement == Movement.Vertical) move = new Vector3(0f, d.y, 0f);
		else move = new Vector3(d.x, d.y, 0f);
		if (move == Vector3.zero) return;
		mDragged = true;
		MoveRelative(move);
	}
}
