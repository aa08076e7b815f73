/*
 * Turns pointer events into hold and release events for press-and-hold controls. A press only
 * counts once the pointer has entered the button, and release fires on pointer up or when the
 * pointer leaves while inside, so dragging off the button also ends a hold.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace AgeGate
{
	public class HoldableButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		public SerializableEvent OnButtonHold, OnButtonReleased;

		bool pointerEntered = false;

		public virtual void OnPointerDown (PointerEventData eventData)
		{
			if (pointerEntered)
			{
				if (OnButtonHold != null)
				{
					OnButtonHold.Invoke();
				}
			}
		}

		public virtual void OnPointerUp (PointerEventData eventData)
		{
			if (pointerEntered)
			{
				if (OnButtonReleased != null)
				{
					OnButtonReleased.Invoke();
				}
			}
		}

		public virtual void OnPointerEnter (PointerEventData eventData)
		{
			pointerEntered = true;
		}

		public virtual void OnPointerExit (PointerEventData eventData)
		{
			if (pointerEntered)
			{
				if (OnButtonReleased != null)
				{
					OnButtonReleased.Invoke();
				}
			}

			pointerEntered = false;
		}
	}
}
