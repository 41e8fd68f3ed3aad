/// <summary>
/// Names four bot temperaments, valued 0 to 3 in declared order.
/// </summary>
public enum BotAggressiveness
{
	Calm,
	Aggressive,
	Weak,
	Flee
}
