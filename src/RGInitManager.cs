/*
 * A Unity MonoBehaviour whose constructor and Start method are both empty.
 */
using RGPlugins;
using RGPlugins.Utilities;
using Unibill;
using UnityEngine;
using RGPlugins.Billing;

public class RGInitManager:MonoBehaviour
{
    public RGInitManager()
    {
    }
    void Start()
    {
    }
}
