/*
 * Appends each loot line to its text; show also makes the journal visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootJournal : MonoBehaviour
{
	[DoNotSerialize]
	public Text text;

	public void AddText(string line, bool show)
	{
		text.text += line + "\n";
		if (show)
			gameObject.SetActive(true);
	}
}
