/// <summary>
/// The two store pages: one for buying and one for trading.
/// </summary>
public enum StoreSheets
{
	BuySheet,
	TradeSheet
}
