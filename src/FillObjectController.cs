/*
 * Hides TopLeftPanel's fillHolder when given 0 and shows it for any other value; nothing happens
 * when the holder is null.
 */
using UnityEngine;

public class FillObjectController : MonoBehaviour {

	public FillObjectController ()
	{
		
	}
	public void EnableFillObject(int i)
	{
		if (i == 0) 
		{
			if(TopLeftPanel.instance.fillHolder!=null)
			TopLeftPanel.instance.fillHolder.SetActive (false);
		}
		else
		{
			if(TopLeftPanel.instance.fillHolder!=null)
			TopLeftPanel.instance.fillHolder.SetActive (true);
		}
	}
}
