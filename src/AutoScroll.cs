/*
 * Finds the enclosing NGUI scroll view on wake; whenever enabled or clicked, resets it and springs
 * it to Y 3900 with strength 0.2.
 */
using UnityEngine;

public class AutoScroll : MonoBehaviour
{
	public UIScrollView dragPanel;

	private void Awake()
	{
		dragPanel = NGUITools.FindInParents<UIScrollView>(base.gameObject);
	}

	private void OnEnable()
	{
		dragPanel.ResetPosition();
		SpringPanel.Begin(dragPanel.gameObject, new Vector3(0f, 3900f, 0f), 0.2f);
	}

	private void OnClick()
	{
		dragPanel.ResetPosition();
		SpringPanel.Begin(dragPanel.gameObject, new Vector3(0f, 3900f, 0f), 0.2f);
	}
}
