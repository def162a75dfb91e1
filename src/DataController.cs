/*
 * Static lists that scripts share across the game: drop ids and the PvP opponents.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataController : MonoBehaviour {
	public static List<int> ItemDropsInGamePlay = new List<int>();
	public static List<int> JewelDropsInGamePlay = new List<int>();
	// [0] is the opponent of the match
	public static List<InfoPVPEnemy> EnemyPVP = new List<InfoPVPEnemy>();
}
