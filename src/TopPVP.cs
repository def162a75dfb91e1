/*
 * Shows the PvP leaderboard. Start shows a loading overlay and runs GetTop, which fetches one
 * string where entries are split by ':' and fields by '#'. Each entry longer than five characters
 * becomes an InfoPVPEnemy. SetTop fills row i from entry i and then fills the player's own power,
 * rank and flag. On a network error the panel shows a notice and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class TopPVP : MonoBehaviour {
	public tk2dTextMesh[] textMeshPower;
	public TextMesh[] textMeshnameTop;
	public GameObject[] Flag;

	public GameObject MyFlag;
	public tk2dTextMesh textmeshMyPower;

	public TextMesh textMeshMyname;

	public tk2dTextMesh textmeshMyRank;
	public int Mypower;
	private GameObject Loading;
	List<InfoPVPEnemy> listCompetitors = new List<InfoPVPEnemy>(); 
	// Use this for initialization
	void Start () {
		Loading = Instantiate(Resources.Load("UI/LoadingPVP"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
		StartCoroutine(GetTop());		
	}
	
	IEnumerator GetTop(){
		string uploadUrl = "https://pvp-server.example/PvPBattle.php?getTop=1";
        WWW w = new WWW(uploadUrl);
        yield return w;
        if (w.error != null)
        {
            Notifice(2);
			if(Loading != null){
				Destroy(Loading);
			}
			Destroy(gameObject);
        }
        else
        {
			string[] data = w.text.Split(':');
			for(int i = 0; i < data.Length; i++){
				// This skips empty or very short pieces, such as the empty text after a trailing
				// ':'.
				if(data[i].Length > 5){
					listCompetitors.Add(ConvertDataCompetitor(data[i]));
				}
			}
			
        }

		// This is also reached on the error path, because Destroy takes effect at the end of the
		// frame. The list is empty then, so only the player's own row is filled.
		SetTop();
		if(Loading != null){
			Destroy(Loading);
		}
	}

	private InfoPVPEnemy ConvertDataCompetitor(string data){
		string userID = string.Empty;
		string usename = string.Empty;
		int power = 0;
		int rank = 0;
		int level = 0;
		string country = string.Empty;
		// Each entry needs six fields, userID#name#power#rank#level#country. For example,
		// "a#b#1#2#3#xx" gives power 1, rank 2 and level 3.
		string[] values = data.Split('#');
        if (values.Length > 0)
        {
			userID = values[0];
            usename = values[1];
            power = int.Parse(values[2]);
            rank = int.Parse(values[3]);
			level = int.Parse(values[4]);
			country = values[5];
        }

		return new InfoPVPEnemy(userID,usename,power,rank,level,country);
	}


	void SetTop(){
		// The entry count must not exceed the lengths of textMeshPower, textMeshnameTop and Flag.
		for(int i = 0; i < listCompetitors.Count; i++){
			textMeshPower[i].text = listCompetitors[i].Power.ToString();
			textMeshPower[i].Commit();

			textMeshnameTop[i].text = listCompetitors[i].Usename;
			Flag[i].GetComponent<FlagsController>().GetFlag(listCompetitors[i].Country,"Layer2",10,new Vector3(0.5f,0.5f,0.5f));
		}

		textmeshMyPower.text = Mypower.ToString();
		textmeshMyPower.Commit();

		textmeshMyRank.text = GameManager.MyRanking.ToString();
		textmeshMyRank.Commit();


		textMeshMyname.text = "YOU";
		MyFlag.GetComponent<FlagsController>().GetFlag(GameManager.MyCountry,"Layer2",10,new Vector3(0.5f,0.5f,0.5f));
	}
	void OnclickClose(){
		Destroy(gameObject);
	}
	
    void Notifice(int typeNoti)
    {
        GameObject Noti = Instantiate(Resources.Load("UI/Notifice"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
        Noti.GetComponent<NotificeController>().type = typeNoti;
    }
}
