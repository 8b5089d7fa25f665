/// <summary>
/// Pop-up kinds: a warning, a decision, or None for no pop-up.
/// </summary>
public enum PopUpType
{
	Warning,
	Decision,
	None
}
