/*
 * Invokes one of an inspector-set array of serializable events by index.
 */
using UnityEngine;
using AgeGate;

public class AnimationEventReciever : MonoBehaviour 
{
	public SerializableEvent[] events;

	public void PlayEvent(int i)
	{
		events[i].Invoke ();
	}
}
