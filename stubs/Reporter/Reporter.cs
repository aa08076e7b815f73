// Stand-in for the in-game log viewer plug-in (Reporter): its window is printed, not drawn.
using UnityEngine;

public class Reporter : MonoBehaviour
{
	/// <summary>Whether the log window is open.</summary>
	public bool show = false;

	bool mWindowDrawn;

	/// <summary>Draws the window for this GUI pass: prints one line when an opened window is first drawn.</summary>
	public void OnGUIDraw()
	{
		if (show && !mWindowDrawn)
			System.Console.WriteLine("Reporter: log window shown");
		mWindowDrawn = show;
	}
}
