using System;

/// <summary>
/// Contents of Resources/SpecialPowerUpData: the three kinds of special power-ups and the coin
/// prices of a single head start, mega head start and hoverboard in the store.
/// </summary>
[Serializable]
public class SpecialPowerUpDataSet
{
	public SpecialPowerUps[] hoverBoards;
	public SpecialPowerUps[] headStarts;
	public SpecialPowerUps[] megaHeadStarts;
	public int headStartPrice;
	public int megaHeadStartPrice;
	public int hoverBoardPrice;
}
