using UnityEngine;

/** This file is not attached to any Object **/
/** It contains class for creating a test scenaro **/

[System.Serializable]
public class AutoTestScenario
{
	/** Class contains details to perform the test scenario
	 * 
	 * ClassName  = name of the script in which the method/function is contained
	 * MethodName = name of the method/function to be executed
	 * WaitTime   = time delay between steps in a scenario if any
	 * isOneTimeStep = determines if a step is to be executed only one time in complete scenario (Not in loop)
	 * **/

	public string ClassName;
	/// <summary>
	/// Steps point at code by text, so renaming a class or method is not tracked here.
	/// </summary>
	public string MethodName;
	public float WaitTime;
	public bool isOneTimeStep;
}
