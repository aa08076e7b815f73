/*
 * Holds obstacle name strings as compile-time constants on a MonoBehaviour, so other code can
 * compare or look up obstacles by these values.
 */
using UnityEngine;


public class ObstacleConstants : MonoBehaviour
{

    public const string Putana = "OBS_Ballu";
    public const string Elephant = "OBS_Kallu";
    public const string ClosedRamp = "OBS_Close_Truck";
    public const string OpenRamp = "OBS_Open_Truck";
    public const string Pipe = "OBS_Concrete_Pipe";
    public const string Dumpster = "OBS_Cone";
    public const string Bull = "OBS_Moving_Car";
    public const string Minivan = "OBS_Cone_Flat";
    public const string ManholeLeft = "OBS_Barricade_01";
    public const string ManholeRight = "OBS_Barricade_02";
    /// <summary>
    /// Same value as ManholeRight, so both constants match the same obstacle name.
    /// </summary>
    public const string Barbedwire = "OBS_Barricade_02";
    public const string BullockCart = "OBS_Static_Car";
    //lava
    public const string Lava = "19_Lava";
    public const string Water = "20_water";
    // barricades
    public const string Barricade_A = "OBS_Concrete_Pipe";
    public const string Barricade_B = "OBS_Concrete_Pipe";
    public const string Barricade_C = "OBS_Concrete_Pipe";
    
    public const string WoodBlock_Jump_Slide = "OBS_Big_Barricade";
    public const string WoodBlock_Slide = "OBS_Small_Barricade";
    public const string WoodBlock_Jump = "OBS_Bollard";

}
