/*
 * Runs the PvP win screen. Start plays the win sound and action_pvp once, and AnimationComplete
 * switches to the looping idle. For type 0 it saves the current rank, posts the match history,
 * shows the rank panel and animates it. Once the history post succeeds, ChangeRank posts both
 * ranks, and on success sets MyRanking to the enemy's rank. systemButton appears after a network
 * error or after the rank change, or at once for other types.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using Spine;
using UnityEngine.Networking;

public class WinPVP : MonoBehaviour {
    private SkeletonAnimation skeletonAnimWin;
    public GameObject systemButton;	
	private int currentMyRanking;
	private int myIDranking;

	public GameObject RankALL;	
	public GameObject RankEnemy;
	public GameObject RankPlayer;


	public tk2dTextMesh textMeshRankEnemy;
	public tk2dTextMesh textMeshLevelEnemy;
	public TextMesh textMeshnameEnemy;
	public tk2dTextMesh textMeshRankPlayer;
	public tk2dTextMesh textMeshLevelPlayer;

	public GameObject flagPlayer;
	public GameObject flagEnemy;

	public int type;
	// Use this for initialization
	void Start () {
		AudioController.Instance.SoundWin();
		skeletonAnimWin = GetComponentInChildren<SkeletonAnimation>();
		skeletonAnimWin.state.Complete +=  AnimationComplete;
		skeletonAnimWin.state.SetAnimation(0, "action_pvp",  false);
	}
	
	void AnimationComplete(Spine.AnimationState state, int trackIndex, int count){
		if(state.ToString() == "action_pvp"){
			skeletonAnimWin.state.SetAnimation(0, "idle_pvp",  true);
			//update rank
					//check win or not 
			if(type == 0){
				// Saved before ChangeRank overwrites MyRanking, so Settext can still show the old
				// rank.
				currentMyRanking = GameManager.MyRanking;
				StartCoroutine(PostMyHistory(GameManager.userID,DataController.EnemyPVP[0].UseID,1));
				RankALL.SetActive(true);
				// The ranks are shown already swapped. If the player was 120 and the enemy 40, the
				// player row shows 40 and the enemy row shows 120.
				Settext();
				SetPos();
			}else{
                systemButton.SetActive(true);
			}
		}
	}

    IEnumerator ChangeRank( int myRank, string myID, int yourRank, string yourID)
    {
        WWWForm form = new WWWForm();
        form.AddField("changeRank", "");
        form.AddField("myRank", myRank);
        form.AddField("comperitRank", yourRank);
        form.AddField("myID", myID);
        form.AddField("comperitID", yourID);
        string uploadUrl = "https://pvp-server.example/PvPBattle.php";
        WWW w = new WWW(uploadUrl, form);
        yield return w;
        if (w.error != null)
        {
            Notifice(2);
            systemButton.SetActive(true);
        }
        else
        {
			// The rank is set locally to the enemy's old rank, without reading it back from the
			// server.
			GameManager.MyRanking = DataController.EnemyPVP[0].Rank;
            systemButton.SetActive(true);
        }
    }

	
	IEnumerator PostMyHistory(string userID,string comperitID,int victory){
		WWWForm form = new WWWForm();
        form.AddField("pvpHistory", "");
        form.AddField("userID", userID);
        form.AddField("comperitID", comperitID);
        // The only call, in AnimationComplete, passes 1.
        form.AddField("victory", victory);
		Debug.Log(comperitID);
        string uploadUrl = "https://pvp-server.example/PvPBattle.php";
        WWW w = new WWW(uploadUrl, form);
        yield return w;
        if (w.error != null)
        {
            Notifice(2);
            systemButton.SetActive(true);
        }
        else
        {
			//update rank
			StartCoroutine(ChangeRank(GameManager.MyRanking,GameManager.userID,DataController.EnemyPVP[0].Rank,DataController.EnemyPVP[0].UseID));
					
        }

    }

    void Notifice(int typeNoti)
    {
        // This notice is placed one unit higher than on the other PvP screens.
        GameObject Noti = Instantiate(Resources.Load("UI/Notifice"), new Vector3(0, 1, -2), Quaternion.identity) as GameObject;
        Noti.GetComponent<NotificeController>().type = typeNoti;
    }

	void SetPos(){
		// Over 0.5 s the enemy row drops to -0.25 and shrinks to 0.7 while the player row rises to
		// 0.15 and grows to 1.3. When the enemy tween completes, it calls returnPos.
		RankEnemy.transform.DOLocalMoveY(-0.25f, 0.5f).SetEase(Ease.Linear).OnComplete(returnPos);
        RankPlayer.transform.DOLocalMoveY(0.15f, 0.5f).SetEase(Ease.Linear);

        RankEnemy.transform.DOScale(0.7f, 0.5f).SetEase(Ease.Linear);
        RankPlayer.transform.DOScale(1.3f, 0.5f).SetEase(Ease.Linear);
	}

	void returnPos(){
		// Settles the rows at -0.75 and 0.65 with scales 0.9 and 1.1.
		RankEnemy.transform.DOLocalMoveY(-0.75f, 0.5f).SetEase(Ease.Linear);
        RankPlayer.transform.DOLocalMoveY(0.65f, 0.5f).SetEase(Ease.Linear);

        RankEnemy.transform.DOScale(0.9f, 0.5f).SetEase(Ease.Linear);
        RankPlayer.transform.DOScale(1.1f, 0.5f).SetEase(Ease.Linear);
	}

	void Settext(){
		//flag
		flagEnemy.GetComponent<FlagsController>().GetFlag(DataController.EnemyPVP[0].Country,"Layer2",15,new Vector3(1f,1f,1f));
		flagPlayer.GetComponent<FlagsController>().GetFlag(GameManager.MyCountry,"Layer2",15,new Vector3(1f,1f,1f));
		//player
		textMeshLevelPlayer.text = "Lv " + GameManager.lvPlayer.ToString();
        textMeshLevelPlayer.Commit();
		textMeshRankPlayer.text = DataController.EnemyPVP[0].Rank.ToString();
        textMeshRankPlayer.Commit();
		
		//enemy
		textMeshRankEnemy.text = currentMyRanking.ToString();
        textMeshRankEnemy.Commit();
		textMeshnameEnemy.text = DataController.EnemyPVP[0].Usename;
		textMeshLevelEnemy.text = "Lv " + DataController.EnemyPVP[0].Level.ToString();
		textMeshLevelEnemy.Commit();
	}

}
