/*
 * Places an inventory jewel into the slot it is dropped on. Update raycasts each frame at the
 * jewel's position and keeps the collider found there in pos, and create_Jewels acts on that
 * value. There are two branches: a craft slot whose indexType equals types while
 * GameManager.idItem is not -1, or a slot tagged BoxJoin. Both write this jewel's data into
 * GameManager arrays indexed by the slot's indexPos, parent an equipped copy under the slot,
 * remove and destroy the inventory object, and call SystemJewel to reorder the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class CreateJewels : MonoBehaviour {
	private GameObject pos;
	private GameObject jewel;
	public GameObject obj;
	public int types;
	public int IdJewel;
	public int numberInList;
	public int Increase;
	public int levelJW;
	private GameObject stjewel;
	private GameObject ShopCon;
	public GameObject jewelEquiped;
	public GameObject jewelEquipedJoin;
	// Use this for initialization
	void Start () {
		// Sprite names are indexed from zero by level, so levelJW 1 picks entry 0 and levelJW must
		// be at least 1.
		GetComponent<tk2dSprite>().SetSprite(GameManager.nameJewel[types][levelJW-1]);
		stjewel = GameObject.FindGameObjectWithTag("stjewel");
		// ShopCon is looked up only in tutorial step 3, the same condition create_Jewels checks
		// before using it.
		if(GameManager.Tutorial == 3)
			ShopCon = GameObject.FindGameObjectWithTag("Shop");
	}
	
	// Update is called once per frame
	void Update () {
		// A zero direction makes the ray a point test, so it reports the collider that overlaps
		// the jewel's position, or null.
		RaycastHit2D ray =  Physics2D.Raycast(transform.position, Vector2.zero, 100);
		if (ray.collider != null) {
			pos = ray.collider.gameObject;       
         }else{
			pos = null;
		}
	}
	public void create_Jewels(){
		
		
		if(pos != null && GameManager.idItem != -1 && types == pos.GetComponent<IndexJewels>().indexType){
			AudioController.Instance.SoundbuttonAll();
			if(pos.transform.childCount > 0){
				// Any jewel already shown in the slot is destroyed, so each slot holds at most one
				// equipped copy.
				Destroy(pos.transform.GetChild(0).gameObject);
			}
			jewel = Instantiate(jewelEquiped,pos.transform.position,Quaternion.identity);

			int indexPos = pos.GetComponent<IndexJewels>().indexPos;
			GameManager.IndexposCraft[indexPos] = indexPos;
			GameManager.IdjewelCraft[indexPos] = numberInList;
			GameManager.IncreaseCraft[indexPos] = Increase;
			GameManager.IdJewelss[indexPos] = IdJewel;
			jewel.GetComponent<JewelEquiped>().SetData(IdJewel);
			jewel.transform.parent = pos.transform;
			// With its collider off, the filled slot no longer turns up in the raycasts of other
			// jewels.
			pos.GetComponent<Collider2D>().enabled = false;
			GameManager.ListJewels.Remove(obj);
			Destroy(obj);
			stjewel.GetComponent<SystemJewel>().SapXep();
			
			if(GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 2){
						ShopCon.GetComponent<ShopController>().DeleteHandAndInstance();
                    }


		}else if(pos != null && pos.tag == "BoxJoin"){
			if(pos.transform.childCount > 0){
				Destroy(pos.transform.GetChild(0).gameObject);
			}
			jewel = Instantiate(jewelEquipedJoin,pos.transform.position,Quaternion.identity);
			int indexPos = pos.GetComponent<IndexJewels>().indexPos;
			GameManager.typeJoinJewel[indexPos] = types;
			GameManager.IdjewelJoin[indexPos] = numberInList;
			GameManager.IdJewelss[indexPos] = IdJewel;
			jewel.GetComponent<JewelEquiped>().SetData(IdJewel);
			jewel.GetComponent<JewelEquiped>().IndexPos = indexPos;
			// The level is read from the new copy after SetData has configured it.
			GameManager.levelJoinJewel[indexPos] =  jewel.GetComponent<JewelEquiped>().level;
			jewel.transform.parent = pos.transform;
			pos.GetComponent<Collider2D>().enabled = false;
			GameManager.ListJewels.Remove(obj);
			Destroy(obj);
			// GEM runs before SapXep, with this jewel already gone from ListJewels.
			stjewel.GetComponent<SystemJewel>().GEM();
			stjewel.GetComponent<SystemJewel>().SapXep();
		}
	}
	
}
