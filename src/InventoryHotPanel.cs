/// <summary>
/// The hot panel inventory; Instance looks it up once, then reuses it.
/// </summary>
public class InventoryHotPanel : Inventory
{
	static InventoryHotPanel instance;

	public static InventoryHotPanel Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<InventoryHotPanel>();
			return instance;
		}
	}
}
