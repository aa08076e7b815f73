/*
 * Sets the click types for this panel and its back button when enabled. Every frame it springs the
 * scroll view toward this object's position, kept within the scroll limits.
 */
using UnityEngine;

public class CreditsPanel : MonoBehaviour
{
	public GUIClickEventReceiver Backbutton;
	public UILabel _Content;
	public UIScrollView _ScrollView;

	private string m_Context = string.Empty;

	float m_topScrollValue = -258;
	float m_bottomScrollValue = -3300;

    void OnEnable()
    {
		this.gameObject.GetComponent<GUIClickEventReceiver>().clickType = ClickType.Settings;

		Backbutton.clickType = ClickType.BackFromAbout;

    }

	void AutoScroll()
	{
		Vector3 pos = _ScrollView.transform.worldToLocalMatrix.MultiplyPoint3x4(transform.position);
		pos.x = 0f;
		// Only vertical scrolling is kept, limited to the range from -3300 to -258.
		pos.y = Mathf.Clamp(pos.y, m_bottomScrollValue, m_topScrollValue);
		SpringPanel.Begin(_ScrollView.gameObject, -pos, 0.4f);
	}

	void Update()
	{
		AutoScroll ();
	}
}
