/*
 * SetData copies type and level from the listed jewel with that id and shows nameJewel[type][level
 * - 1]; with no match the previous values are used.
 */
using UnityEngine;

public class JewelEquiped : MonoBehaviour {
	public int type;
	public int level;
	public int IndexPos;

	public void SetData(int idJewel){
		foreach(GameObject obj in GameManager.ListJewels){
			CreateJewels jw = obj.GetComponent<CreateJewels>();
			if(jw.IdJewel == idJewel){
				type = jw.types;
				level = jw.levelJW;
			}
		}
		GetComponent<tk2dSprite>().SetSprite(GameManager.nameJewel[type][level-1]);
	}
}
