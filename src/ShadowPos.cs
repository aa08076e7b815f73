/*
 * Each frame, sets global shader float fPlaneLocY to m_fShadowHeight.
 */
using UnityEngine;

public class ShadowPos : MonoBehaviour 
{
	public float m_fShadowHeight;
	void Start () 
	{
	
	}
	
	
	void Update ()
	{
		Shader.SetGlobalFloat ("fPlaneLocY",  m_fShadowHeight);
	}
}
