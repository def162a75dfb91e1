/*
 * Runs a PvP match scene. Awake starts background music muted according to key_sound. Start resets
 * the shared GameManager match state, clears the drop lists, spawns a random background and starts
 * dropping an item every five seconds. Win and Lose exclude each other: the first one called sets
 * its flag and blocks the other, then hides the joystick and Huong and shows its result panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class UIPVP : MonoBehaviour {
	public GameObject systemPause;
	public GameObject systemWin;
	public GameObject systemLose;
	public GameObject systemJoytick;
	public GameObject Huong;
	private bool checkWin;
	private bool checkLose;
	private int currentStage;
	public Transform posInstanceBG;

	private string[] nambg = {"BG1","BG2","BG3","BG4","BG5","BG6","BG1","BG2","BG3","BG4","BG5","BG6","BG4","BG5","BG6"};
    private int randomMusic;
    public AudioClip[] AudioClipClip;
    public AudioSource BGMusic_GamePlay;

	public GameObject itemdropPVP;

	void Awake(){
		GameManager.isMSGamePlay = true;
		AdsVideoController.LoadAdVideoRewardFull ();		
        // The integer overload excludes the upper bound, so only the first two clips can be
        // chosen.
        randomMusic = Random.Range(0, 2);
        BGMusic_GamePlay.clip = AudioClipClip[randomMusic];
        if (GameManager.key_sound == 0)
        {
            BGMusic_GamePlay.mute = true;
        }
        else
        {
            BGMusic_GamePlay.mute = false;
        }
        BGMusic_GamePlay.Play();
	}
	// Use this for initialization
	void Start () {
		// The time scale is reset here because pausing sets it to 0.
		Time.timeScale = 1.0f;

		GameManager.AllEnemy.Clear();
		GameManager.Stop = false;
		GameManager.isCrit = false;
		GameManager.numberCombo = 0;

		GameManager.isWin = false;
		GameManager.coinDropfollowStage = 0;
		
		GameManager.Gift = 1;
		GameManager.CountItemDrop = 0;


		DataController.ItemDropsInGamePlay.Clear();
		DataController.JewelDropsInGamePlay.Clear();
		InstaceBackground();
		Invoke("InstanceItemDrop",5f);
	}
	void  InstaceBackground(){
       //create background
        int IdBg = Random.Range(0,6);
		GameObject BG = (GameObject)GameObject.Instantiate(Resources.Load(nambg[IdBg]),posInstanceBG.position,Quaternion.identity);
        BG.transform.parent = posInstanceBG;
        BG.transform.localPosition = Vector3.zero; 
	}




	
	void  InstanceItemDrop(){
		// With integer arguments, x is a whole number from 0 to 19.
		Instantiate(itemdropPVP,new Vector3(Random.Range(0,20),0.5f,0), Quaternion.identity);
		//drop another item after 5 seconds
		Invoke("InstanceItemDrop",5f);
	}
	// Update is called once per frame
	void Update () {
		// Checked every frame, so changing the sound setting takes effect during the match.
		if (GameManager.key_sound == 0)
		{
			BGMusic_GamePlay.mute = true;
		}
		else
		{
			BGMusic_GamePlay.mute = false;
		}
	}
	
	public void Win(){
		if(!checkLose){
			checkWin = true;
			systemJoytick.SetActive(false);
			Huong.SetActive(false);
			systemWin.SetActive(true);
		}
	}


	public void Lose(){
		if(!checkWin){
			checkLose = true;
			systemJoytick.SetActive(false);
			Huong.SetActive(false);
			systemLose.SetActive(true);
		}
	}


	void OnclickPause(){
		AudioController.Instance.SoundbuttonAll();
		systemPause.SetActive(true);
		Time.timeScale =0;
	}

	public void OnclickMenu(){
        AudioController.Instance.SoundbuttonAll();
        SceneManager.LoadScene("Shop");
	}
}
