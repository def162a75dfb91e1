/*
 * At start, loads the prefab at Resources path Player/<idWeapon> and places it at this object's
 * origin as a child.
 */
using UnityEngine;

public class PickPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
       GameObject Player = (GameObject)GameObject.Instantiate(Resources.Load("Player/" + GameManager.idWeapon.ToString()));
        Player.transform.parent = transform;
        Player.transform.localPosition = Vector3.zero;
	}
}
