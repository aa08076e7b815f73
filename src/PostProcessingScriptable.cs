/*
 * Applies bloom to its camera's image: the source is downsampled through a bright pass, blurred in
 * alternating vertical and horizontal passes, and composited back over the source. CheckResources
 * builds the material lazily from m_PPShader. Without a material, frames are copied unchanged and
 * the component disables itself, and Start also disables it below quality level 2.
 */
using System;
using UnityEngine;

[RequireComponent (typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu ("PostProcessing")]
public class PostProcessingScriptable : MonoBehaviour
{
	public Shader m_PPShader;
	
	[Range(0,1)]
	public float m_fBloomThreshold = 0.0f;
	[Range(0, 4)]
	public int m_iBloomIterations = 2;
	public float m_fBloomIntensity = 1.0f;
	public float m_fBloomBlurSize = 2.0f;
	
	
	private bool m_bIsHDRTexturesSupported;
	private bool m_bMatCreated;
	
	private Material m_PPMat;
	
    private Camera camComponent;
	/// <summary>
	/// These indices pick shader passes in Graphics.Blit, so they must follow the pass order in
	/// m_PPShader.
	/// </summary>
	const int m_iPass_Composite = 0;
	const int m_iPass_Blur = 1;
	const int m_iPass_DownsampleBrightPass = 2;
	
	void Start ()
	{
		if(QualityLevel.m_iQualityLevel<2)
		{
			enabled = false;
			return;
		}
		
        camComponent = GetComponent<Camera>();
        m_bIsHDRTexturesSupported = SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGBHalf);
		bool useHDR = ((camComponent.hdr) & m_bIsHDRTexturesSupported);
		RenderTextureFormat HDRRenderTextureFormat =  (useHDR? RenderTextureFormat.ARGBHalf : RenderTextureFormat.ARGB32);
		CheckResources ();
    }
	
	
	
	/// <summary>
	/// Rebuilds the material whenever it is missing or was built from another shader, and records
	/// success in m_bMatCreated.
	/// </summary>
	void CheckShaderAndCreateMaterial(ref Shader a_iPPShader, ref Material a_iPPMat)
	{
		if (a_iPPShader == null)
		{
			return;
		}
		if (a_iPPMat == null || (a_iPPMat.shader != a_iPPShader))
		{
			a_iPPMat = new Material(a_iPPShader);
			if (a_iPPMat != null)
			{
				a_iPPMat.hideFlags = HideFlags.DontSave;
				m_bMatCreated = true;
			}
		}
	}
	
	/// <summary>
	/// It only tries to build the material until the first success; after that it just reports
	/// true.
	/// </summary>
	bool CheckResources ()
	{
		if(!m_bMatCreated && m_PPShader != null)
		{
			CheckShaderAndCreateMaterial( ref m_PPShader, ref m_PPMat );
		}
		return m_bMatCreated;
	}
	
	void OnDestroy ()
	{
		// The DontSave material is not freed with the scene, so it goes with its component.
		if (m_PPMat != null)
			DestroyImmediate (m_PPMat);
	}
	
	


	/// <summary>
	/// The attribute marks this effect as producing LDR output, so image effects after it receive
	/// LDR input.
	/// </summary>
	[ImageEffectTransformsToLDR]
	private void OnRenderImage(RenderTexture a_Src, RenderTexture a_Dest) 
	{
		if (!CheckResources())
		{
			Graphics.Blit (a_Src, a_Dest);
			enabled = false;
			return;
		}
		
		
		FilterMode iDownsampleFilterMode = FilterMode.Bilinear;
		float fBaseWidht = 512.0f;
		// For a 1920x1080 screen this is 512*1920/1080, about 910.2; its reciprocal and 1/512 go
		// into _BloomParams with intensity and threshold.
		float fBaseHeight = fBaseWidht * Screen.width / Screen.height;
		bool useHDR = ((camComponent.hdr) & m_bIsHDRTexturesSupported);
		RenderTextureFormat HDRRenderTextureFormat =  (useHDR? RenderTextureFormat.ARGBHalf : RenderTextureFormat.ARGB32);
		
		
		int iHalfResolutionHeight = Screen.height>>1;
		int iHalfResolutionWidth = Screen.width>>1;
		
		int iOneFourthResolutionHeight = Screen.height>>2;
		int iOneFourthResolutionWidth = Screen.width>>2;
		
		int iOneEigthResolutionHeight = Screen.height>>3;
		int iOneEigthResolutionWidth = Screen.width>>3;
		
		int iOneSixteenthResolutionHeight = Screen.height>>4;
		int iOneSixteenthResolutionWidth = Screen.width>>4;
		
		int iEffectHeight = iOneFourthResolutionHeight;
		int iEffectWidth = iOneEigthResolutionHeight;
		
		
		RenderTexture rtBloom = null;
		RenderTexture rtTmpLeftDown = RenderTexture.GetTemporary(iEffectHeight, iEffectWidth, 0, HDRRenderTextureFormat);
		rtTmpLeftDown.filterMode = iDownsampleFilterMode;
		m_PPMat.SetVector ("_BloomParams", new Vector4( 1.0f / fBaseHeight, 1.0f / fBaseWidht, m_fBloomIntensity, m_fBloomThreshold)); 
		// The downsample pass reads the full source into the small rtTmpLeftDown, which seeds the
		// blur chain.
		Graphics.Blit (a_Src, rtTmpLeftDown, m_PPMat, m_iPass_DownsampleBrightPass);

				
		RenderTexture rtTmpRightDown = RenderTexture.GetTemporary(iEffectHeight, iEffectWidth, 0, HDRRenderTextureFormat);
		rtTmpRightDown.filterMode = iDownsampleFilterMode;
		
		int iBloomItterations = m_iBloomIterations;
		if(iBloomItterations>0)
		{
			rtBloom = RenderTexture.GetTemporary(iEffectHeight, iEffectWidth, 0, HDRRenderTextureFormat);
			rtBloom.filterMode = iDownsampleFilterMode;
			
			for (int i = 0; i <iBloomItterations ; i++)
			{
				float fBloomOffset = m_fBloomBlurSize;
				m_PPMat.SetVector ("_Offsets", new Vector4( 0.0f, fBloomOffset, 0.0f, 0.0f)); 
				// The first iteration blurs the bright-pass result, and later ones re-blur rtBloom
				// through rtTmpRightDown. DiscardContents before each overwrite marks the old
				// contents as not needed.
				if(i==0)
				{
					Graphics.Blit (rtTmpLeftDown, rtTmpRightDown, m_PPMat, m_iPass_Blur);
				}
				else
				{
					rtTmpRightDown.DiscardContents();
					Graphics.Blit (rtBloom, rtTmpRightDown, m_PPMat, m_iPass_Blur);
					rtBloom.DiscardContents();
				}					
				
				m_PPMat.SetVector ("_Offsets", new Vector4(fBloomOffset, 0.0f, 0.0f, 0.0f));	
				Graphics.Blit (rtTmpRightDown, rtBloom, m_PPMat, m_iPass_Blur);
			}
			// rtBloom holds the last horizontal pass and is bound as _Bloom for the composite over
			// the full-resolution source.
			m_PPMat.SetTexture ("_Bloom", rtBloom); 
			Graphics.Blit (a_Src, a_Dest, m_PPMat, m_iPass_Composite);
		}
		else
		{
			// With zero iterations no bloom is built and the frame is copied unchanged.
			Graphics.Blit (a_Src, a_Dest);
		}
			
		
		// Every temporary goes back to the pool each frame.
		if(rtTmpRightDown!=null)
			RenderTexture.ReleaseTemporary(rtTmpRightDown);
		if(rtTmpLeftDown!=null)
			RenderTexture.ReleaseTemporary(rtTmpLeftDown);
		if(rtBloom!=null)
			RenderTexture.ReleaseTemporary(rtBloom);
		
		
	}

	
	
	
	
}
