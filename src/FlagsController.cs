using UnityEngine;

public class FlagsController : MonoBehaviour {
	// the flag sprites are named by country code
	public void GetFlag(string country, string sortingLayer, int sortingOrder, Vector3 scale){
		GetComponent<tk2dSprite>().SetSprite(country);
		GetComponent<Renderer>().sortingLayerName = sortingLayer;
		GetComponent<Renderer>().sortingOrder = sortingOrder;
		transform.localScale = scale;
	}
}
