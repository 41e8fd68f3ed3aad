/// <summary>
/// The equipped-items inventory; Instance finds it on first use, then reuses it.
/// </summary>
public class InventoryEquipped : Inventory
{
	static InventoryEquipped instance;

	public static InventoryEquipped Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<InventoryEquipped>();
			return instance;
		}
	}
}
