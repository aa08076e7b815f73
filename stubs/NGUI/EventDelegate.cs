// Stand-in for NGUI's EventDelegate: a callback kept in a list (e.g. UIButton.onClick) and run with Execute.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null) mCallback();
	}

	/// <summary>Runs every delegate of the list in order (a copy, so a callback may change the list).</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in new List<EventDelegate>(list))
			if (del != null) del.Execute();
	}

	/// <summary>Replaces the list's delegates with one for the callback.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}
}
