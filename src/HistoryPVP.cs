/*
 * Fetches the current user's PvP battle history from the game server when the panel starts, and
 * fills a fixed set of on-screen history rows with it. Start puts up a loading overlay and runs
 * GetMyHistory, which turns each battle element of the XML reply into an InfoHistoryPVP entry in
 * listsHistory. Setboard then switches on one row per entry. SetHistory writes the opponent's
 * power, name, flag, win or loss sprite and rank change into those rows, in reverse list order. On
 * a network error only a notification is shown, and on an empty reply the no-battle text is shown
 * instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class HistoryPVP : MonoBehaviour {
    /// <summary>
    /// Scratch values for the battle node being parsed. They are not reset between battles, so a
    /// battle that lacks a child element keeps the previous battle's value for that field.
    /// </summary>
    private int _idBattle;
    private string _idComperit;
    private string _nameComperit;
    private int _rankComperit;
    private int _powerComperit;
    private string _countryComperit;
    private int _victory;
    private int _isAttack;
    public GameObject TextNoBattle;
    /// <summary>
    /// Every per-row array below (PowerEnemy, RankEnemy, spriteRank, flag, spriteWin, nameEnemy,
    /// YOU, ENemy) is indexed by the same slot, so index k of each array belongs to the same
    /// on-screen row.
    /// </summary>
    public GameObject[] HistoryBoard;
    public tk2dTextMesh[] PowerEnemy;
    public tk2dTextMesh[] RankEnemy;
    public GameObject[] spriteRank;
    public GameObject[] flag;
    public tk2dSprite[] spriteWin;
    public TextMesh[] nameEnemy;
    public Transform[] YOU;
    public Transform[] ENemy;
    private GameObject Loading;
    private List<InfoHistoryPVP> listsHistory = new List<InfoHistoryPVP>();
    void Start()
    {
        // GetMyHistory destroys this overlay once the request finishes, on both the error path and
        // the success path.
        Loading = Instantiate(Resources.Load("UI/LoadingPVP"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
        StartCoroutine(GetMyHistory(GameManager.userID));
    }

    /// <summary>
    /// Destroys only this panel's GameObject. The loading overlay was instantiated without a
    /// parent, so it is not a child of the panel and is not removed here.
    /// </summary>
    private void OnclickClose()
    {
        Destroy(this.gameObject);
    }

    IEnumerator GetMyHistory(string userID)
    {
        string uploadUrl = "https://game-server.example/PvPBattle.php?pvpHistory=1&userID=" + userID;
        WWW w = new WWW(uploadUrl);
        yield return w;
        // On failure nothing is parsed and the rows stay hidden. Only the notification and the
        // overlay removal happen.
        if (w.error != null) {
            Notifice(2);
            if (Loading != null) {
                Destroy(Loading);
            }
        } else {
            // An empty body means there is no history. The list stays empty, so Setboard and
            // SetHistory below still run but change nothing.
            if (w.text == string.Empty)
            {//not have history PVP
                TextNoBattle.SetActive(true);
            }
            else {
                Debug.Log(w.text);
                TextNoBattle.SetActive(false);
                XmlDocument xmldoc = new XmlDocument();
                // A null resolver stops the parser from fetching any external DTDs or entities
                // that the server reply references.
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(w.text);
                XmlNodeList xmlnode = xmldoc.GetElementsByTagName("battle");

                // Each battle element becomes one list entry. Its children are matched by tag name
                // in any order, and unknown tags are ignored. A non-numeric value in a numeric tag
                // makes int.Parse throw, which ends the coroutine.
                foreach (XmlNode node in xmlnode) {
                    XmlNodeList childrenNode = node.ChildNodes;

                    foreach (XmlNode node1 in childrenNode) {
                        if (node1.Name == "idBattle") {
                            _idBattle = int.Parse(node1.InnerText);
                        }
                        if (node1.Name == "idComperit") {
                            _idComperit = node1.InnerText;
                        }
                        if (node1.Name == "nameComperit")
                        {
                            _nameComperit = node1.InnerText;
                        }
                        if (node1.Name == "rankComperit")
                        {
                            _rankComperit = int.Parse(node1.InnerText);
                        }
                        if (node1.Name == "powerComperit")
                        {
                            _powerComperit = int.Parse(node1.InnerText);
                        }
                        if (node1.Name == "countryComperit")
                        {
                            _countryComperit = node1.InnerText;
                        }
                        if (node1.Name == "victory")
                        {
                            _victory = int.Parse(node1.InnerText);
                        }
                        if (node1.Name == "isAttack")
                        {
                            _isAttack = int.Parse(node1.InnerText);
                        }
                        
                    }
                    // The entry is added after all children are read, using whatever values the
                    // scratch fields hold at that point.
                    listsHistory.Add(new InfoHistoryPVP(_idBattle, _idComperit, _nameComperit, 
                        _rankComperit, _powerComperit, _countryComperit, _victory, _isAttack));
                }
            }
            Setboard();
            SetHistory();
            if (Loading != null)
            {
                Destroy(Loading);
            }
        }
    }

    /// <summary>
    /// Activates rows 0 to Count-1. Rows beyond that keep whatever active state they already had.
    /// </summary>
    private void Setboard() {
        for (int i = 0; i < listsHistory.Count; i++) {
            HistoryBoard[i].SetActive(true);
        }
    }

    /// <summary>
    /// Rows are filled in reverse list order, with slot = (Count-1)-i. With 3 entries, list item 2
    /// goes to row 0, item 1 to row 1 and item 0 to row 2, so the last battle received lands in row
    /// 0.
    /// </summary>
    private void SetHistory() {
        for (int i = listsHistory.Count-1; i >= 0; i--) {
            //set power
            PowerEnemy[(listsHistory.Count - 1) - i].text = listsHistory[i].powerComperit.ToString();
            PowerEnemy[(listsHistory.Count - 1) - i].Commit();
            //set name
            nameEnemy[(listsHistory.Count - 1) - i].text = listsHistory[i].nameComperit;
            //set Flag
            flag[(listsHistory.Count - 1) - i].GetComponent<FlagsController>().GetFlag(listsHistory[i].countryComperit, "Layer2", 15, new Vector3(0.6f, 0.6f, 0.6f));
            //set result PVP
            if (listsHistory[i].victory == 0)// lose PvP
            {
                //show image lose
                spriteWin[(listsHistory.Count - 1) - i].SetSprite("lose");
                // condition result PVP
                if (listsHistory[i].isAttack == 0)
                {//down rank
                    spriteRank[(listsHistory.Count - 1) - i].SetActive(true);
                    spriteRank[(listsHistory.Count - 1) - i].GetComponent<tk2dSprite>().SetSprite("down");
                    RankEnemy[(listsHistory.Count - 1) - i].text = listsHistory[i].rankComperit.ToString();
                    // The ENemy and YOU markers are repositioned only in the isAttack == 0
                    // branches, for both a loss and a win. The other branches leave the markers
                    // where they were.
                    ENemy[(listsHistory.Count - 1) - i].localPosition = new Vector3(-4.3f, 0.2f, 0);
                    YOU[(listsHistory.Count - 1) - i].localPosition = new Vector3(-0.92f, 0, 0);
                }
                else {
                    //no change rank
                    spriteRank[(listsHistory.Count - 1) - i].SetActive(false);
                    RankEnemy[(listsHistory.Count - 1) - i].text = "-";
                }

            }
            else {//win PvP
                //show image win
                spriteWin[(listsHistory.Count - 1) - i].SetSprite("victory");
                // condition result PVP
                if (listsHistory[i].isAttack == 0)
                {//no change rank
                    spriteRank[(listsHistory.Count - 1) - i].SetActive(false);
                    RankEnemy[(listsHistory.Count - 1) - i].text = "-";
                    ENemy[(listsHistory.Count - 1) - i].localPosition = new Vector3(-4.3f, 0.2f, 0);
                    YOU[(listsHistory.Count - 1) - i].localPosition = new Vector3(-0.92f, 0, 0);
                }
                else {
                    //up rank
                    spriteRank[(listsHistory.Count - 1) - i].SetActive(true);
                    spriteRank[(listsHistory.Count - 1) - i].GetComponent<tk2dSprite>().SetSprite("up");
                    // The rank number is shown only together with an up or down arrow. In the
                    // other two cases the arrow is hidden and the rank text becomes a dash.
                    RankEnemy[(listsHistory.Count - 1) - i].text = listsHistory[i].rankComperit.ToString();
                }
            }
        }
    }

    

    /// <summary>
    /// Spawns the shared notification prefab and hands the type number to its NotificeController
    /// unchanged.
    /// </summary>
    private void Notifice(int typeNoti) {
        GameObject Noti = Instantiate(Resources.Load("UI/Notifice"), new Vector3(0, 0, -2), Quaternion.identity) as GameObject;
        Noti.GetComponent<NotificeController>().type = typeNoti;
    }

    
}
