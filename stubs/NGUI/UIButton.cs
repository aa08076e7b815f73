// Stand-in for NGUI's UIButton: a clickable widget; a click runs its onClick delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	/// <summary>The button being clicked while its onClick delegates run.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>The widget that shows the button's state; this object when not set.</summary>
	public GameObject tweenTarget;
	public Color defaultColor = Color.white;
	public Color disabledColor = Color.grey;

	string mNormalSprite;

	/// <summary>The sprite shown in the normal state; setting it changes the target's UISprite.</summary>
	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null)
			{
				UISprite sp = Target.GetComponent<UISprite>();
				if (sp != null) mNormalSprite = sp.spriteName;
			}
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			UISprite sp = Target.GetComponent<UISprite>();
			if (sp != null && isEnabled) sp.spriteName = value;
		}
	}

	/// <summary>A button takes clicks while it is enabled and its collider (if any) is on.</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			UIWidget w = Target.GetComponent<UIWidget>();
			if (w != null) w.color = value ? defaultColor : disabledColor;
		}
	}

	GameObject Target
	{
		get { return tweenTarget != null ? tweenTarget : gameObject; }
	}

	void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onClick);
			}
			finally
			{
				current = null;
			}
		}
	}
}
