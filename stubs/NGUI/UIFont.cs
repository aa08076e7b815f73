// Stand-in for NGUI's UIFont: a bitmap font asset that labels draw with (known by its name).
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
