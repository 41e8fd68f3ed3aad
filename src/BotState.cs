/// <summary>
/// Bot states; Attack and Death continue the count as 3 and 4.
/// </summary>
public enum BotState
{
	Idle = 0,
	Walk = 1,
	Run = 2,
	Attack,
	Death
}
