using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the start program's scene afresh for each test, with its own save folder.
/// </summary>
public abstract class Game
{
	protected GameController gc;

	protected Game()
	{
		EngineHost.Reset();
		EngineHost.rethrow = true;
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Program.Start();
		gc = GameController.Instance;
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			EngineHost.Frame();
	}

	protected static GameObject Find(string name) => EngineHost.objects.First(g => g.name == name);

	/// <summary>Stands the player where the named object is, for one frame.</summary>
	protected static void Goto(string name)
	{
		Find("FPSController").transform.position = Find(name).transform.position;
		Frames(1);
	}

	protected void Loot(string name)
	{
		Goto(name);
		gc.LootTheItem();
		Frames(1);
	}

	protected static void Move(float x, float z)
	{
		Find("FPSController").transform.position = new Vector3(x, 1f, z);
		Frames(1);
	}

	protected int Held(ItemType type) => InventoryBackpack.Instance.itemsDictionary.TryGetValue(type, out InventoryItem item) ? item.count : 0;
}
