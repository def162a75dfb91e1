/*
 * Keeps each equip type's id and colour; a weapon change also has the WeaponPVP found on it or its
 * active children redraw it.
 */
using UnityEngine;

public class PlayerPVP : MonoBehaviour {
	// per type: 0 weapon, 1 head, 2 armor, 3 glove, 4 leg
	public int[] idEquip = new int[5];
	public int[] colorEquip = new int[5];

	public void ChangeWeaponOL(int id, int type, bool isWeapon, int color){
		idEquip[type] = id;
		colorEquip[type] = color;
		if(isWeapon){
			GetComponentInChildren<WeaponPVP>().ChangeWeapon();
		}
	}
}
