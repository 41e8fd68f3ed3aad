/*
 * One weapon's item type and the count left in its magazine.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	public ItemType itemType;
	public int bulletsMag;
}
