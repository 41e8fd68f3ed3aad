/*
 * Runs the game without a window. Main points save files at a saves folder beside the program.
 * Start registers GameScene.Build as level game, loads it and runs one frame, and each typed line
 * then goes to Run. Run turns a command into frames, simulated keys or touches, player moves,
 * reflection calls or field writes. Show reports the UI, inventories, player, story and animals as
 * text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: builds the scene as level "game", starts it and plays it from typed commands.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "saves")).FullName;
		Start();
		Console.WriteLine("Commands: frames N, key K, swipe X1 Y1 X2 Y2, goto NAME, move X Y Z, call NAME COMPONENT METHOD [ARG...], set NAME COMPONENT FIELD VALUE, show");
		string line;
		while ((line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0 && !line.StartsWith("#"))
				Console.WriteLine(Run(line));
	}

	public static void Start()
	{
		EngineHost.levels["game"] = GameScene.Build;
		Application.LoadLevel("game");
		EngineHost.Frame();
	}

	public static string Run(string line)
	{
		// A run of spaces counts as one separator; a missing argument throws
		// IndexOutOfRangeException, which is caught below and reported.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
				case "frames":
					Frames(int.Parse(w[1]));
					return "frame " + Time.frameCount;
				case "key":
					EngineHost.PressKey(Enum.Parse<KeyCode>(w[1]));
					Frames(1);
					return "pressed " + w[1];
				case "swipe":
					// A swipe takes three frames: touch down at the first point, move to the
					// second point and lift there.
					Touch(TouchPhase.Began, w[1], w[2]);
					Touch(TouchPhase.Moved, w[3], w[4]);
					Touch(TouchPhase.Ended, w[3], w[4]);
					return "swiped";
				case "goto":
					return Place(Find(w[1]).transform.position);
				case "move":
					return Place(new Vector3(Number(w[1]), Number(w[2]), Number(w[3])));
				case "call":
					Component target = Component(w[1], w[2]);
					string[] args = w.Skip(4).ToArray();
					// Overloads are tried in the order reflection lists them. One whose arguments
					// fail to convert is skipped, and the first that converts is invoked. For
					// example, call Shop Shop SaveShopPrefs replies done.
					foreach (MethodInfo m in target.GetType().GetMethods().Where(m => m.Name == w[3] && m.GetParameters().Length == args.Length))
					{
						object[] values;
						try
						{
							values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
						}
						catch (Exception)
						{
							continue;
						}
						object result = m.Invoke(target, values);
						return m.ReturnType == typeof(void) ? "done" : "returned " + result;
					}
					return "no method " + w[3] + " takes those arguments";
				case "set":
					Component component = Component(w[1], w[2]);
					// Finds only public instance fields; an unknown name gives null, and the
					// NullReferenceException on the next line becomes a can't reply.
					FieldInfo field = component.GetType().GetField(w[3]);
					field.SetValue(component, Convert(w[4], field.FieldType));
					return w[3] + " = " + w[4];
				case "show":
					return Show();
			}
			return "unknown command: " + w[0];
		}
		catch (Exception e)
		{
			// Reflection wraps an exception thrown by the called method, so the inner message is
			// the informative one.
			return "can't: " + (e.InnerException ?? e).Message;
		}
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			EngineHost.Frame();
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static void Touch(TouchPhase phase, string x, string y)
	{
		EngineHost.AddTouch(new Touch { phase = phase, position = new Vector2(Number(x), Number(y)) });
		Frames(1);
	}

	static GameObject Find(string name)
	{
		// OrderBy is stable and false sorts first, so an active object wins over an inactive one
		// of the same name; otherwise scene order decides.
		return EngineHost.objects.OrderBy(g => !g.activeInHierarchy).FirstOrDefault(g => g.name == name) ?? throw new ArgumentException(name + " is not there");
	}

	static Component Component(string objectName, string typeName)
	{
		return Find(objectName).GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName) ?? throw new ArgumentException(objectName + " has no " + typeName);
	}

	static object Convert(string value, Type type)
	{
		// Enums parse ignoring case, and object and component arguments are names looked up with
		// Find. Other values use invariant-culture conversion, so 2.5 always reads with a dot.
		if (type.IsEnum)
			return Enum.Parse(type, value, true);
		if (type == typeof(GameObject))
			return Find(value);
		if (typeof(Component).IsAssignableFrom(type))
			return Find(value).GetComponent(type) ?? throw new ArgumentException(value + " has no " + type.Name);
		if (type == typeof(Material))
			return new Material(Shader.Find("Standard")) { name = value };
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	static string Place(Vector3 position)
	{
		Find("FPSController").transform.position = position;
		return "player at " + position;
	}

	/// <summary>
	/// Shows only the last three non-empty lines, joined by bars.
	/// </summary>
	static string Text(string name) => string.Join(" | ", Find(name).GetComponent<Text>().text.Split('\n', StringSplitOptions.RemoveEmptyEntries).TakeLast(3));
	static string Items(Inventory inventory) => string.Join(", ", inventory.itemsDictionary.Values.Select(i => i.type + " x" + i.count));

	static string Show()
	{
		var s = new StringBuilder("level " + Application.loadedLevelName + (Time.timeScale == 0f ? ", paused" : ", playing"));
		GameController gc = Object.FindObjectOfType<GameController>();
		// Without a GameController, only the level and the pause state are shown.
		if (gc == null)
			return s.ToString();
		Transform canvas = Find("Canvas").transform;
		// Lists the Canvas's direct children that are themselves active.
		var panels = Enumerable.Range(0, canvas.childCount).Select(canvas.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name);
		s.AppendLine().Append("panels: " + string.Join(", ", panels) + (gc.joy2.GetComponent<Canvas>().enabled ? "" : " (joystick hidden)"));
		foreach (string name in new[] { "HistoryText", "Score", "RecipeDetails", "LootJournal" })
			s.AppendLine().Append(name + ": " + Text(name));
		s.AppendLine().Append("backpack: " + Items(InventoryBackpack.Instance) + "; hot panel: " + Items(InventoryHotPanel.Instance) + "; equipped: " + Items(InventoryEquipped.Instance));
		s.AppendLine().Append("recipes: " + string.Join(", ", RecipesWindow.Instance.recipes.Select(r => r.name + (r.GetComponent<Button>().interactable ? " can be made" : " can't be made"))));
		PlayerData d = gc.playerData;
		s.AppendLine().Append($"player: health {d.health:F1}, energy {d.energy:F1}, fulness {d.fulness:F1}, oxygen {d.oxygen:F1}, water {d.water:F1}; character health {Find("FPSController").GetComponent<Player>().health}; money {gc.playerController.money}");
		s.AppendLine().Append($"story: {d.historyState}, part {gc.historyStringIndex}{(gc.historyItemsGathered ? ", all parts found" : "")}; arrow " + (gc.pointingArrow.gameObject.activeSelf ? "points at " + gc.pointingArrow.tar : "hidden"));
		s.AppendLine().Append("weapons: " + string.Join(", ", gc.playerWeapons.weapons.Where(x => x.gameObject.activeSelf).Select(x => x.name + " " + x.bulletsMag)));
		s.AppendLine().Append("fires: " + string.Join(", ", Object.FindObjectsOfType<FireLightScript>().Select(f => f.name + (f.enabled ? " lit" : " unlit"))));
		s.AppendLine().Append("animals: " + string.Join(", ", Object.FindObjectsOfType<AnimalBotController>().Select(a => $"{a.name} {a.state} {a.isAggressive} {a.healthCurrent}/{a.healthMax} at {a.transform.position}")));
		s.AppendLine().Append("labels: " + string.Join(", ", GUILayout.labels));
		return s.ToString();
	}
}
