using UnityEngine;

public class SystemJewel : MonoBehaviour {
	public int column = 5;
	public float space = 1.2f;
	public tk2dSprite spriteGemJoin;

	// lay the jewels out again in the grid, in list order
	public void SapXep(){
		for(int i = 0; i < GameManager.ListJewels.Count; i++){
			GameManager.ListJewels[i].GetComponent<CreateJewels>().numberInList = i;
			GameManager.ListJewels[i].transform.position = transform.position + new Vector3(i % column * space, -(i / column) * space, 0);
		}
	}

	// show what the join boxes make: the next level of their jewel when all hold the same one
	public void GEM(){
		int type = GameManager.typeJoinJewel[0];
		int level = GameManager.levelJoinJewel[0];
		bool same = level > 0 && level < GameManager.nameJewel[type].Length;
		for(int i = 1; i < GameManager.levelJoinJewel.Length; i++){
			if(GameManager.typeJoinJewel[i] != type || GameManager.levelJoinJewel[i] != level){
				same = false;
			}
		}
		spriteGemJoin.gameObject.SetActive(same);
		if(same){
			spriteGemJoin.SetSprite(GameManager.nameJewel[type][level]);
		}
	}
}
