/// <summary>
/// Wood and Stone sit at 300 and 301, so item counters need 302 slots.
/// </summary>
public enum ItemType
{
	Campfire,
	Matches,
	Meat,
	FriedMeat,
	CageDetails,
	SpaceEngine,
	Fuel,
	Wood = 300,
	Stone = 301
}
