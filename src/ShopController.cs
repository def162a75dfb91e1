/*
 * Replaces the tutorial hand: TutorialNoSave goes up first, so from 2 the clone stands at
 * posHand[3].
 */
using UnityEngine;

public class ShopController : MonoBehaviour {
	public GameObject handTutorial;
	public GameObject prefabHand;
	public Transform[] posHand;

	public void DeleteHandAndInstance(){
		if(handTutorial != null){
			Destroy(handTutorial);
		}
		GameManager.TutorialNoSave++;
		handTutorial = Instantiate(prefabHand, posHand[GameManager.TutorialNoSave].position, Quaternion.identity);
	}
}
