using UnityEngine;
using System.Collections.Generic;

/** This file is not attached to any Object **/
/** It contains class to store multiple tet scenarios **/

public class AutoTestScenarioSO : ScriptableObject 
{
	/// <summary>
	/// Static, so Unity never serializes it into the asset itself.
	/// </summary>
	public static string AssetPath = "AutoTestTool/AutoTestScenarioSO";

	// One Scenario is desinged as a list of Actions To be Taken one by one
	public List<AutoTestScenario> AutoTestScenarios;
}
