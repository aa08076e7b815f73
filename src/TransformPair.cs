/*
 * Serializable, named pairing of a target Transform with its default Transform.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TransformPair
{
	public string name;
	public Transform objectToApply;
	public Transform defaultTransform;
}
