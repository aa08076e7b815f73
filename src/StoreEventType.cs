/// <summary>
/// What a store button does when tapped (StoreEventListener handles each).
/// </summary>
public enum StoreEventType
{
	None,
	BuyHeadStart,
	BuyMegaHeadStart,
	BuyScoreBooster,
	BuyHoverBoards,
	BuyRevive,
	BuyMysteryBox,
	ViewMysteryBoxPrice,
	BuyPouchofCoin,
	BuyPotofCoin,
	BuyBarrelofCoin,
	BuyPouchOfCurrency,
	BuyPotOfCurrency,
	BuyBarrelOfCurrency,
	PopupCoinPack1,
	PopupCoinPack2,
	PopupCoinPack3,
	PopupCoinPack4,
	BuyStarterpack,
	BuyRunnerPack,
	BuyFortumoCoins,
	AdRemoval,
	RestorePurchase,
	RealMoney_Panel,
	FacebookLogin,
	FacebookInvite,
	FacebookLike,
	VideoAd
}
