/// <summary>
/// Pause or Play; PlayerData keeps one of these as gameState.
/// </summary>
public enum GameState
{
	Pause,
	Play
}
