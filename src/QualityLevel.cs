/*
 * Picks a quality level from the GPU name and device traits, then applies it to Unity's quality
 * settings and the global shader LOD. Initialize lowercases the device name, matches a vendor
 * keyword, and maps the first number in the name through that vendor's ID and rating tables.
 * Memory, screen height and ForceHighQuality then adjust the result before AdjustQualitySettings
 * applies it. m_iQualityLevel holds the result that PostProcessingScriptable and ResolutionManager
 * read.
 */
using System;
using UnityEngine;

public class QualityLevel
{
	public static bool ForceHighQuality = false;
	public enum EQuality
	{
		ELowLOD = 0,
		EMedLOD_NoPP, 
		ELowLOD_LowPP,
		EMedLOD_LowPP,
		EHighLOD_LowPP,
		EHighLOD_HighPP,
	}
	private static bool m_bIsMali = false;
	private static bool m_bIsTegra = false;
	
	/// <summary>
	/// IDs and ratings are parallel arrays sorted by ascending ID, and each rating is an EQuality
	/// value.
	/// </summary>
	private static int[] m_adrenoID = 	{200, 	   205, 	  220, 	      225, 		  302, 305, 306, 320, 330, 405,     420};
	private static int[] m_adrenoQuality = {0,        0,             3,         3,              0,     1,           1,        1,           4,              1,       5};
	
	private static int[] m_maliID = 	{400, 450, 610, 628, 720, 760};
	private static int[] m_maliQuality  = 	{0,  1,   2,   4,   1, 5};
	
	private static int[] m_powerVRID = {520, 530, 531, 535, 540, 543, 544, 545, 554, 600};
	private static int[] m_powerVRQuality = {0, 0, 0, 0, 1, 3, 3, 4, 4, 5};
	
	private static int[] m_tegraID = {2, 3, 4};
	private static int[] m_tegraQuality = {0, 0, 1};
	
	public const int m_iShaderLowestLOD = 200;
	public const int m_iShaderLowLOD = 200;
	public const int m_iShaderMedLOD = 200;
	public const int m_iShaderHighLOD = 300;
	
	
	
	public static int m_iQualityLevel = 5;
	public static int m_iShaderLODLevel = 500;
	/// <summary>
	/// Only the first number in the name is used. It maps to the first ID at or above it, or to the
	/// last ID when it is larger than all of them. With "adreno 330" the index is 8, and 310 maps
	/// to 320's index 7. A number too large to parse stays -1 and gives index 0, and a name with no
	/// digits also gives 0.
	/// </summary>
	private static int GetIndex(string a_name, int[] a_id)
	{
		var re = new System.Text.RegularExpressions.Regex(@"\d+");
		var matches = re.Matches(a_name);
		var enumerator = matches.GetEnumerator();
		while(enumerator.MoveNext())
		{
			var matchItem = (System.Text.RegularExpressions.Match)enumerator.Current;
			string likelyId = matchItem.Groups[0].ToString();
			int iID = -1;
			try
			{
				iID = int.Parse(likelyId);
			}
			catch
			{
					
			}
			
			for(int i = 0; i<a_id.Length; ++i)
			{
				if(a_id[i] >= iID)
				{
					return i;
				}
			}
			if(a_id[a_id.Length-1] < iID)
			{
				return a_id.Length-1;
			}
		}
		return 0;
	}
	
	
	private static int GetQualityLevel(string a_name, int[] a_id, int[] a_rate)
	{
		return a_rate[GetIndex(a_name, a_id)];
	}
	
	
	private static int GetQualityLevel(string a_name)
	{
		// The flags are reset here because Initialize reads them after this call to apply the
		// memory-based upgrades.
		m_bIsMali = false;
		m_bIsTegra = false;
		
		if(a_name.Contains("adreno"))
		{
			return GetQualityLevel(a_name, m_adrenoID, m_adrenoQuality);
		}
		else if(a_name.Contains("sgx"))
		{
			return GetQualityLevel(a_name, m_powerVRID, m_powerVRQuality);	
		}
		else if(a_name.Contains("mali"))
		{
			m_bIsMali = true;
			return GetQualityLevel(a_name, m_maliID, m_maliQuality);
		}
		else if(a_name.Contains("tegra"))
		{
			m_bIsTegra = true;
			return GetQualityLevel(a_name, m_tegraID, m_tegraQuality);
		}
		else if(a_name.Contains("intel"))
		{
			return 4;
		}
		return 0;
	}
	
	
	
	public static void Initialize()
	{
		Application.targetFrameRate = 60;
		
		int iQuality = 0;
		iQuality = GetQualityLevel(SystemInfo.graphicsDeviceName.ToLower());
		
		if(SystemInfo.supportsStencil>0)
		{
			Shader.EnableKeyword("STENCIL_SUPPORTED");
		}
		else
		{
			QualitySettings.softVegetation = false;
			Shader.DisableKeyword("STENCIL_SUPPORTED");
		}
		
		// Later checks override earlier ones: screens shorter than 700 pixels force 0, and
		// ForceHighQuality, applied last, wins over everything.
		if( m_bIsTegra && SystemInfo.systemMemorySize > 1500)
		{
			m_iShaderLODLevel = m_iShaderHighLOD;
			iQuality = 5;
		}
		if( m_bIsMali && SystemInfo.systemMemorySize > 2000)
		{
			m_iShaderLODLevel = m_iShaderHighLOD;
			iQuality = 5;
		}
		
		if(Screen.height < 700)
		{
			iQuality = 0;
			m_iShaderLODLevel = 0;
		}
		if(ForceHighQuality)
		{
			iQuality = 5;
		}
		
		
		m_iQualityLevel = iQuality;
		AdjustQualitySettings();
	}
	
	
	private static void AdjustQualitySettings()
	{
		
		// Levels 0 to 3 map to shader LOD 200 and levels 4 and 5 map to 300; any other value falls
		// back to 200.
		switch(m_iQualityLevel)
		{
			case (int)QualityLevel.EQuality.ELowLOD:
				m_iShaderLODLevel = m_iShaderLowestLOD;
				break;
			case (int)QualityLevel.EQuality.ELowLOD_LowPP:
				m_iShaderLODLevel = m_iShaderLowLOD;
				break;
			case (int)QualityLevel.EQuality.EMedLOD_NoPP:
				m_iShaderLODLevel = m_iShaderLowestLOD;
				break;
			case (int)QualityLevel.EQuality.EMedLOD_LowPP:
				m_iShaderLODLevel = m_iShaderLowLOD;
				break;
			case (int)QualityLevel.EQuality.EHighLOD_LowPP:
			case (int)QualityLevel.EQuality.EHighLOD_HighPP:
				m_iShaderLODLevel = m_iShaderHighLOD;
				break;
			default:
				m_iShaderLODLevel = m_iShaderLowestLOD;
				break;
				
		}
		
		QualitySettings.SetQualityLevel(m_iQualityLevel);
		Shader.globalMaximumLOD = m_iShaderLODLevel;
		
		
	}

}
