/*
 * Lists special power-up panel kinds; characters comes first, so it is the default zero.
 */
using UnityEngine;

public enum SpecialPowerUpPanelTypes
{
    characters,
    hoverBoard,
    headStart,
    megaHeadStart
}
