using UnityEngine;

public class CoinDropShow : MonoBehaviour {
	public tk2dTextMesh textMeshCoin;
	// Update is called once per frame
	void Update () {
		textMeshCoin.text = GameManager.coinDropfollowStage.ToString();
		textMeshCoin.Commit();
	}
}
