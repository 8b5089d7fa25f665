/// <summary>
/// Store item keys: None for no item, ten crystal entries and two trade entries.
/// </summary>
public enum StoreProductsID
{
	None,
	crystal_6,
	crystal_12,
	crystal_20,
	crystal_26,
	crystal_35,
	crystal_41,
	crystal_50,
	crystal_56,
	crystal_65,
	crystal_75,
	TradeCrystal,
	TradeMoney
}
