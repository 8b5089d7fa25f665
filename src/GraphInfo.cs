/// <summary>
/// Labels for two graph values, an iteration count and a final budget, visible only within this
/// assembly.
/// </summary>
internal enum GraphInfo
{
	Iterations,
	FinalBudget
}
