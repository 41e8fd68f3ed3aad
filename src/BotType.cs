/// <summary>
/// Bot kinds; PlayerData sizes its kill counter by their count, two.
/// </summary>
public enum BotType
{
	Animal,
	Fish
}
