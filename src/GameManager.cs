/*
 * Keeps the game's shared state in static fields that scripts read and write: the player's ids,
 * totals and flags, the jewel screen's arrays, and tables of sprite names and quality colours
 * indexed by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static int coinDropfollowStage;
	public static int Tutorial;
	public static int TutorialNoSave;
	/// <summary>
	/// idItem starts at -1 and key_sound at 1; every other number starts at 0.
	/// </summary>
	public static int idItem = -1;
	public static int idWeapon;
	public static int idWing;
	public static int MyRanking;
	public static int lvPlayer;
	public static int totalGem;
	public static int totalCoin;
	/// <summary>
	/// AudioController plays sounds only while this is 1.
	/// </summary>
	public static int key_sound = 1;
	public static int numberCombo;
	public static int Gift;
	public static int CountItemDrop;
	public static string userID;
	public static string MyCountry;
	public static bool isMSGamePlay;
	public static bool Stop;
	public static bool isCrit;
	public static bool isWin;
	// craft slots and join boxes of the jewel screen
	public static int[] IndexposCraft = new int[3];
	public static int[] IdjewelCraft = new int[3];
	public static int[] IncreaseCraft = new int[3];
	public static int[] IdJewelss = new int[3];
	public static int[] typeJoinJewel = new int[3];
	public static int[] IdjewelJoin = new int[3];
	public static int[] levelJoinJewel = new int[3];
	/// <summary>
	/// ListJewels holds the jewel objects in grid order; SystemJewel.SapXep numbers and places them
	/// by index.
	/// </summary>
	public static List<GameObject> ListJewels = new List<GameObject>();
	public static List<GameObject> AllEnemy = new List<GameObject>();
	/// <summary>
	/// JewelEquiped indexes this as [type][level - 1], so type 1 level 2 is sapphire2;
	/// SystemJewel.GEM indexes [level] to get the next level, sapphire3.
	/// </summary>
	public static string[][] nameJewel = {
		new string[] {"ruby1", "ruby2", "ruby3", "ruby4", "ruby5"},
		new string[] {"sapphire1", "sapphire2", "sapphire3", "sapphire4", "sapphire5"},
		new string[] {"emerald1", "emerald2", "emerald3", "emerald4", "emerald5"}
	};
	/// <summary>
	/// Eleven weapon names; head, armor, glove and leg have seventeen each.
	/// </summary>
	public static string[] namespriteWeapon = {"weapon1", "weapon2", "weapon3", "weapon4", "weapon5", "weapon6", "weapon7", "weapon8", "weapon9", "weapon10", "weapon11"};
	public static string[] namespriteHead = {"head1", "head2", "head3", "head4", "head5", "head6", "head7", "head8", "head9", "head10", "head11", "head12", "head13", "head14", "head15", "head16", "head17"};
	public static string[] namespriteArmor = {"armor1", "armor2", "armor3", "armor4", "armor5", "armor6", "armor7", "armor8", "armor9", "armor10", "armor11", "armor12", "armor13", "armor14", "armor15", "armor16", "armor17"};
	public static string[] namespriteGlove = {"glove1", "glove2", "glove3", "glove4", "glove5", "glove6", "glove7", "glove8", "glove9", "glove10", "glove11", "glove12", "glove13", "glove14", "glove15", "glove16", "glove17"};
	public static string[] namespriteLeg = {"leg1", "leg2", "leg3", "leg4", "leg5", "leg6", "leg7", "leg8", "leg9", "leg10", "leg11", "leg12", "leg13", "leg14", "leg15", "leg16", "leg17"};
	// item quality: white, green, blue, purple, orange
	public static Color[] colorLight = {new Color(1f, 1f, 1f, 1f), new Color(0.2f, 1f, 0.2f, 1f), new Color(0.2f, 0.5f, 1f, 1f), new Color(0.7f, 0.2f, 1f, 1f), new Color(1f, 0.6f, 0f, 1f)};
}
