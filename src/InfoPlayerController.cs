/*
 * Shows only the one of the first thirteen InfoPlayer models whose index equals
 * GameManager.idWeapon, then makes that model refresh its wing.
 */
using UnityEngine;

public class InfoPlayerController : MonoBehaviour {
	public GameObject[] InfoPlayer;
	// Use this for initialization
	void Start () {
		ChangePlayer();

		ChangeWings();
	}
	

	public void ChangePlayer(){
		for(int i = 0; i < 13; i++){
			if(i == GameManager.idWeapon){
				InfoPlayer[i].SetActive(true);
			}else{
				InfoPlayer[i].SetActive(false);
			}
		}

	}

	public void ChangeWings(){
		InfoPlayer[GameManager.idWeapon].GetComponent<EquipmentClothsController>().ChangeWing();
	}

}
