/*
 * Defines a serializable, parameterless UnityEvent that also stores a public name field.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class NarrativeEvent : UnityEvent
{
    public string name;
}
