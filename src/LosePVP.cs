/*
 * Runs the defeat screen: it plays a lose sound and a one-shot Spine animation, then switches to a
 * looping idle once that animation completes. In PvP (type 0) it records the loss on the game
 * server and shows the rank panel, filled from GameManager and the first DataController.EnemyPVP
 * entry. It then runs a two-step tween of the two rank cards. In any other mode it only reveals
 * the system buttons, which the PvP path also reveals once the server request ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class LosePVP : MonoBehaviour {

    private SkeletonAnimation skeletonAnimLose;
    public GameObject systemButton;
    public GameObject RankALL;
    public GameObject RankEnemy;
    public GameObject RankPlayer;
    public tk2dTextMesh textMeshRankEnemy;
    public tk2dTextMesh textMeshLevelEnemy;
    public TextMesh textMeshnameEnemy;
    //
    public tk2dTextMesh textMeshRankPlayer;
    public tk2dTextMesh textMeshLevelPlayer;
    public GameObject flagPlayer;
    public GameObject flagEnemy;

    /// <summary>
    /// Only 0 takes the PvP path in AnimationComplete, and every other value is handled like PVE.
    /// </summary>
    public int type;// = 1 in PVE
    // Use this for initialization
    void Start () {

        AudioController.Instance.SoundLose();
        skeletonAnimLose = GetComponentInChildren<SkeletonAnimation>();
        // Subscribing before SetAnimation puts the handler in place when the one-shot play ends.
        // It stays attached during the looping idle as well.
        skeletonAnimLose.state.Complete += AnimationComplete;
        skeletonAnimLose.state.SetAnimation(0, "action_pvp", false);
    }

    private void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        // Only a completion that passes this name check triggers the rank or button step. Other
        // completions have no effect.
        if (state.ToString() == "action_pvp")
        {
            skeletonAnimLose.state.SetAnimation(0, "idle_pvp", true);
            if (type == 0)
            {
                //attack enemy
                StartCoroutine(PostMyHistory(GameManager.userID, DataController.EnemyPVP[0].UseID, 0));
                RankALL.SetActive(true);
                Settext();
                SetPos();
            }
            else {
                //PVE
                systemButton.SetActive(true);
            }
        }
    }

    //post history lose to Online
    IEnumerator PostMyHistory(string userID, string comperitID,int victory)
    {
        WWWForm form = new WWWForm();
        form.AddField("pvpHistory", string.Empty);
        form.AddField("userID", userID);
        form.AddField("comperitID", comperitID);
        form.AddField("victory", victory);//0 is Lose
        string uploadUrl = "https://game-server.example/PvPBattle.php";
        WWW w = new WWW(uploadUrl, form);
        yield return w;
        // systemButton is revealed whether or not the post succeeded. A failure only adds the
        // notification.
        if (w.error != null)
        {
            //internet NO connetion
            Notifice(2);
            systemButton.SetActive(true);
        }
        else
        {
            //PostMyHistory done
            systemButton.SetActive(true);
        }
    }

    private void Notifice(int typeNoti)
    {
        GameObject Noti = Instantiate(Resources.Load("UI/Notifice"), new Vector3(0, 1, -2), Quaternion.identity) as GameObject;
        Noti.GetComponent<NotificeController>().type = typeNoti;
    }

    private void SetPos()
    {
        // The enemy card moves to y -0.25 and shrinks to 0.7, while the player card moves to y
        // 0.15 and grows to 1.3, all over 0.5 s and linear. When the enemy move finishes,
        // returnPos starts the second 0.5 s step.
        RankEnemy.transform.DOLocalMoveY(-0.25f, 0.5f).SetEase(Ease.Linear).OnComplete(returnPos);
        RankPlayer.transform.DOLocalMoveY(0.15f, 0.5f).SetEase(Ease.Linear);
        RankEnemy.transform.DOScale(0.7f, 0.5f).SetEase(Ease.Linear);
        RankPlayer.transform.DOScale(1.3f, 0.5f).SetEase(Ease.Linear);
    }

    private void returnPos()
    {
        // The second step ends with the enemy card at y 0.75 and scale 1.1, and the player card at
        // y -0.75 and scale 0.9.
        RankEnemy.transform.DOLocalMoveY(0.75f, 0.5f).SetEase(Ease.Linear);
        RankPlayer.transform.DOLocalMoveY(-0.75f, 0.5f).SetEase(Ease.Linear);
        RankEnemy.transform.DOScale(1.1f, 0.5f).SetEase(Ease.Linear);
        RankPlayer.transform.DOScale(0.9f, 0.5f).SetEase(Ease.Linear);
    }

    private void Settext()
    {
        //set flag
        flagEnemy.GetComponent<FlagsController>().GetFlag(DataController.EnemyPVP[0].Country, "Layer2", 15, new Vector3(1f, 1f, 1f));
        flagPlayer.GetComponent<FlagsController>().GetFlag(GameManager.MyCountry, "Layer2", 15, new Vector3(1f, 1f, 1f));
        //set level
        textMeshLevelPlayer.text = "Lv " + GameManager.lvPlayer.ToString();
        textMeshLevelPlayer.Commit();
        //set rank
        textMeshRankPlayer.text = GameManager.MyRanking.ToString();
        textMeshRankPlayer.Commit();
        //set rankEnemy
        textMeshRankEnemy.text = DataController.EnemyPVP[0].Rank.ToString();
        textMeshRankEnemy.Commit();
        //set Name
        textMeshnameEnemy.text = DataController.EnemyPVP[0].Usename;
        //set Level
        textMeshLevelEnemy.text = "Lv " + DataController.EnemyPVP[0].Level.ToString();
        textMeshLevelEnemy.Commit();
    }
}
