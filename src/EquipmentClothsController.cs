/*
 * Shows only the wing at index GameManager.idWing, hiding the rest.
 */
using UnityEngine;

public class EquipmentClothsController : MonoBehaviour {
	public GameObject[] wings;

	public void ChangeWing(){
		for(int i = 0; i < wings.Length; i++){
			wings[i].SetActive(i == GameManager.idWing);
		}
	}
}
