/*
 * Runs the panel that shows the PvP rank reward and lets the player claim it. Start fills in the
 * rank and notice text, copies MyRanking into myRanking, shows a loading overlay and asks the
 * server whether a reward can be claimed. SetRankForBonus then shows or hides the claim button and
 * the reward for the rank tier. Claiming posts to the server, and only a reply of 1 credits the
 * reward through SetreceiveReward, which uses the same tiers. After either request the overlay is
 * removed, whether it succeeded or failed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class RewardPVP : MonoBehaviour {
	public GameObject btnRecevie;
	public tk2dSprite spriteGem;
	public tk2dTextMesh textMeshReward;
	public tk2dTextMesh textMeshRank;

	public tk2dTextMesh textMeshNoti;
	private GameObject Loading;
	private int Rank;
	private int myRanking;
	void Start () {
		//display my rank
		textMeshRank.text = GameManager.MyRanking.ToString();
		textMeshRank.Commit();
		    //noti
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
		{
			textMeshNoti.text = "Bạn có thể nhận phần thưởng sau 21 giờ hàng ngày.";
		}
		else
		{
		    textMeshNoti.text = "You can claim the reward after 21:00 everyday.";
		}
        textMeshNoti.Commit();	
		//save my rank
		myRanking = GameManager.MyRanking;

		//get reward
		Loading = Instantiate(Resources.Load("UI/LoadingPVP"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
		StartCoroutine(GetRankReward(GameManager.userID));
	}
	
	void OnclickClose(){
		Destroy(gameObject);
	}

	void OnclickbtnReceive(){
		Loading = Instantiate(Resources.Load("UI/LoadingPVP"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
		StartCoroutine(PostNhanThuong(GameManager.userID));
	}
	public IEnumerator GetRankReward (string userID)
	{
		string myURL = "https://pvp-server.example/PvPBattle.php";
        myURL += "?getRankReward=1&userID=" + userID;
        WWW w = new WWW(myURL);
        yield return w;
        if (w.error != null)
        {
            Debug.Log(w.error);
            Notifice(2);
        }
        else
        {
			// The reply is read as an integer, and SetRankForBonus treats 0 as nothing to claim.
			Rank = int.Parse(w.text);
			SetRankForBonus();
        }


		if(Loading != null){
			Destroy(Loading);
		}
	}

	IEnumerator PostNhanThuong(string userId){
		WWWForm form = new WWWForm();
		form.AddField("postRankReward","");
		form.AddField("userID",userId);

        string uploadUrl = "https://pvp-server.example/PvPBattle.php";
        WWW w = new WWW(uploadUrl, form);
        yield return w;
        if (w.error != null)
        {
            Notifice(2);
        }
        else
        {
            // Any reply other than 1 gets the same notice as a network error, and the reward is
            // not credited.
            if(int.Parse(w.text) == 1){
				Notifice(15); 
				SetreceiveReward(); 
				btnRecevie.SetActive(false);				
			}else{
				Notifice(2);
			}
        }

		if(Loading != null){
			Destroy(Loading);
		}
    }

	/// <summary>
	/// Ranks 1 to 1000 pay gems and higher ranks pay coins. For example, rank 42 falls in 11–50 and
	/// pays 350 gems, and rank 5000 pays 50000 coins. Rank 0, negative ranks and ranks above 10000
	/// reach the last branch and pay 10000 coins.
	/// </summary>
	private void SetreceiveReward(){
		if(myRanking == 1){
			GameManager.totalGem += 1000;	
		}else if(myRanking == 2){
			GameManager.totalGem += 800;	
		}else if(myRanking == 3 ){
			GameManager.totalGem += 700;
		}else if(myRanking > 3 && myRanking <= 10){
			GameManager.totalGem += 500;	
		}else if(myRanking > 10 && myRanking <= 50 ){
			GameManager.totalGem += 350;
		}else if(myRanking > 50 && myRanking <= 100){
			GameManager.totalGem += 250;	
		}else if(myRanking > 100 && myRanking <= 1000 ){
			GameManager.totalGem += 150;
		}else if(myRanking > 1000 && myRanking <= 10000){
			GameManager.totalCoin += 50000;
		}else{
			GameManager.totalCoin += 10000;
		}
	}
	/// <summary>
	/// These tiers and amounts must stay the same as in SetreceiveReward, or the amount shown will
	/// differ from the amount credited.
	/// </summary>
	private void SetRankForBonus(){
		if(Rank == 0){
			btnRecevie.SetActive(false);
		}else{
			btnRecevie.SetActive(true);
		}
		if(myRanking == 1){
			spriteGem.SetSprite("gem2");
			textMeshReward.text = "1000";		
		}else if(myRanking == 2){
			spriteGem.SetSprite("gem2");
			textMeshReward.text = "800";	
		}else if(myRanking == 3 ){
			spriteGem.SetSprite("gem2");
			textMeshReward.text = "700";	
		}else if(myRanking > 3 && myRanking <= 10){
			spriteGem.SetSprite("gem2");
			textMeshReward.text = "500";
		}else if(myRanking > 10 && myRanking <= 50 ){
			spriteGem.SetSprite("gem2");
			textMeshReward.text = "350";
		}else if(myRanking > 50 && myRanking <= 100){
			spriteGem.SetSprite("gem2");
			textMeshReward.text = "250";
		}else if(myRanking > 100 && myRanking <= 1000 ){
			spriteGem.SetSprite("gem2");
			textMeshReward.text = "150";		
		}else if(myRanking > 1000 && myRanking <= 10000){
			spriteGem.SetSprite("Coin");
			textMeshReward.text = "50000";		
		}else{
			spriteGem.SetSprite("Coin");
			textMeshReward.text = "10000";		
		}

		textMeshReward.Commit();
	}
	
	
    /// <summary>
    /// Spawns the Notifice prefab in front of the panel and passes it the type code.
    /// </summary>
    void Notifice(int typeNoti)
    {
        GameObject Noti = Instantiate(Resources.Load("UI/Notifice"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
        Noti.GetComponent<NotificeController>().type = typeNoti;
    }
}
