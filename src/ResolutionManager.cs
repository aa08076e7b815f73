/*
 * Switches the screen between its native size and a scaled-down size. The native size is captured
 * only on the first Init call, so that call must happen while the screen is still at full
 * resolution. Each later Init recomputes the low size from the current scale factors.
 */
using UnityEngine;


public class ResolutionManager  
{
	static int LowResolutionWidth;
	static int LowResolutionHeight;

	static int HighResolutionWidth;
	static int HighResolutionHeight;
	static private float xScaleFactor = 0.7f;
	static private float yScaleFactor = 0.7f;
	
	static private float xScaleFactorIpad3 = 0.7f;
	static private float yScaleFactorIpad3 = 0.7f;
	
	static private float xScaleFactorIpad1NoPP = 0.9f;
	static private float yScaleFactorIpad1NoPP = 0.9f;
	
	static private float xScaleFactorAndroid = 0.7f;
	static private float yScaleFactorAndroid = 0.7f;
	
	static private float xScaleFactorAndroidNoPP = 0.7f;
	static private float yScaleFactorAndroidNoPP = 0.7f;
	
	static private bool bInit = false;
	
	public static void Init()
	{
		if(!bInit)
		{
			HighResolutionWidth = Screen.width;
			HighResolutionHeight = Screen.height;
			bInit = true;
		}
		
		// Both branches use the stored scale (0.7 until SetScaleFactor or Init(x, y) stores
		// another), so 1920x1080 becomes 1344x756. The int cast truncates.
		if(QualityLevel.m_iQualityLevel<2)
		{
			LowResolutionWidth = (int)(HighResolutionWidth*xScaleFactor);
			LowResolutionHeight = (int)(HighResolutionHeight*yScaleFactor);
		}
		else
		{
			LowResolutionWidth = (int)(HighResolutionWidth*xScaleFactor);
			LowResolutionHeight = (int)(HighResolutionHeight*yScaleFactor);
		}
	}
	
	public static void Init(float xScale, float yScale)
	{
		if(!bInit)
		{
			HighResolutionWidth = Screen.width;
			HighResolutionHeight = Screen.height;
			bInit = true;
		}
		// Scales outside the open range 0 to 1 are ignored and the previous factors are kept; the
		// low size is recomputed either way.
		if( (xScale>0.0f && xScale<1.0f)
			&&
			(yScale>0.0f && yScale<1.0f)	)
		{
			xScaleFactor = xScale;
			yScaleFactor = yScale;
		}
		LowResolutionWidth = (int)(HighResolutionWidth*xScaleFactor);
		LowResolutionHeight = (int)(HighResolutionHeight*yScaleFactor);
	}
	
	public static void SetScaleFactor(float xScale, float yScale)
	{
	
		// Unlike Init(x, y), an out-of-range pair here does not recompute the low size.
		if( (xScale>0.0f && xScale<1.0f)
			&&
			(yScale>0.0f && yScale<1.0f)	)
		{
			xScaleFactor = xScale;
			yScaleFactor = yScale;
			Init();
		}
	}
	
	public static void SetLowResolution()
	{
		
		Init();
		// Init runs first so the native size is recorded before any switch; the true argument
		// requests fullscreen.
		Screen.SetResolution(LowResolutionWidth, LowResolutionHeight, true);
	}
	
	public static void SetHighResolution()
	{
		Init();
		Screen.SetResolution(HighResolutionWidth, HighResolutionHeight, true);
	}
	
	
	public static void UpdateUI()
	{
	}
	
	
	public static void UpdateUI(GameObject go)
	{
	}
	
	
	

}
