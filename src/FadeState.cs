/// <summary>
/// The two directions a fade can run: in or out.
/// </summary>
public enum FadeState
{
	FadeIn,
	FadeOut
}
