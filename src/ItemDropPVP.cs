/*
 * A networked piece of dropped equipment in PvP. Three ints (item type, colour index and item
 * index) decide its sprite, glow, name label and colour, and Photon serialization syncs them to
 * other clients. ChangeItem applies those ints to the visuals and lets the item fall under gravity
 * until a trigger tagged Platform lands it. When a Player or PlayerPVP trigger touches it, the
 * item is handed to that PlayerPVP and the master client is asked to destroy the networked object.
 * Incoming synced values are range-checked against the tables they index before they are applied.
 */
using System.Collections;
using UnityEngine;

public class ItemDropPVP : Photon.MonoBehaviour, IPunObservable
{
    // Condition to drop item =0 is weapon, 
    public tk2dSprite spriteItemDrop;
    public tk2dSprite spriteLight;
    public tk2dTextMesh nameItemDrop;
    /// <summary>
    /// Display names for every non-weapon type (1 to 4 and any other value), with 17 entries. The
    /// same index also selects the sprite in the matching GameManager table.
    /// </summary>
    private string[] nameItem = new string[] { "Shard", "Vanquisher", "Bull", "Divine", "Betrayer", "Thorn", "Bat", "Ronin", "Hawk", "Monster", "Nightfall", "Pyramid", "God Slayer",
        "Anubis", "Eternity", "Nazi","Vengeance"};
    /// <summary>
    /// Display names for type 0 (weapons), with 11 entries indexed by randomWeapon.
    /// </summary>
    private string[] nameItemWeapon = new string[] { "Wolf", "Ugly and Beauty", "The Oculus", "Betrayal", "Thunder", "Storm", "Brutality", "Nightglow", "Perdition", "Seism", "Illusion" };
    public int typesItemDrop;
    public int numberColor;
    public int randomWeapon;
    /// <summary>
    /// Set once the item touches a platform. It stops later ChangeItem calls, such as those from
    /// network sync, from turning gravity back on.
    /// </summary>
    private bool landed;

    /// <summary>
    /// Entry point used when the item is spawned. ChangeItem does all the work and already stores
    /// the three values.
    /// </summary>
    public void StartItem(int _typesItemDrop, int _numberColor, int _randomWeapon) {
        //Change Weapon or Item
        ChangeItem(_typesItemDrop, _numberColor, _randomWeapon);
        typesItemDrop = _typesItemDrop;
        numberColor = _numberColor;
        randomWeapon = _randomWeapon;
    }

    public void ChangeItem(int _typesItemDrop, int _numberColor, int _randomWeapon) {
        typesItemDrop = _typesItemDrop;
        numberColor = _numberColor;
        randomWeapon = _randomWeapon;

        //change weapon or Item
        switch (typesItemDrop)
        {
            case 0:
                spriteItemDrop.SetSprite(GameManager.namespriteWeapon[randomWeapon]);
                spriteLight.SetSprite(GameManager.namespriteWeapon[randomWeapon]);
                break;
            case 1:
                spriteItemDrop.SetSprite(GameManager.namespriteHead[randomWeapon]);
                spriteLight.SetSprite(GameManager.namespriteHead[randomWeapon]);
                break;
            case 2:
                spriteItemDrop.SetSprite(GameManager.namespriteArmor[randomWeapon]);
                spriteLight.SetSprite(GameManager.namespriteArmor[randomWeapon]);
                break;
            case 3:
                spriteItemDrop.SetSprite(GameManager.namespriteGlove[randomWeapon]);
                spriteLight.SetSprite(GameManager.namespriteGlove[randomWeapon]);
                break;
            case 4:
                spriteItemDrop.SetSprite(GameManager.namespriteLeg[randomWeapon]);
                spriteLight.SetSprite(GameManager.namespriteLeg[randomWeapon]);
                break;
            default:

                break;
        }
        if (typesItemDrop == 0)
        {
            nameItemDrop.text = nameItemWeapon[randomWeapon];
            nameItemDrop.Commit();
        }
        else
        {
            nameItemDrop.text = nameItem[randomWeapon];
            nameItemDrop.Commit();
        }

        // numberColor indexes GameManager.colorLight, and the same colour goes to both the label
        // and the glow sprite.
        nameItemDrop.color = GameManager.colorLight[numberColor];
        spriteLight.color = GameManager.colorLight[numberColor];
        if (!landed)
            GetComponent<Rigidbody2D>().gravityScale = 4;
    }

    //check when load same
    private void checkID()
    {
        // Integer Random.Range excludes its upper bound. Types 1 to 4 therefore get an index from
        // 0 to 13, type 0 gets 0 to 8, and any other type keeps its current index.
        if (typesItemDrop > 0 && typesItemDrop < 5)
        {
            randomWeapon = Random.Range(0, 14);
        }
        else if (typesItemDrop == 0)
        {
            randomWeapon = Random.Range(0, 9);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Platform")
        {
            landed = true;
            GetComponent<Rigidbody2D>().gravityScale = 0;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Snaps the item to y -1.5 and z 0, so it rests at the same height wherever the
            // platform contact happened.
            transform.position = new Vector3(transform.position.x, -1.5f, 0);
        }
        else if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerPVP")
        {
            // Weapons are passed as randomWeapon + 1 with type 0 and true. Other types pass the
            // raw index, their own type and false. The colour index is passed in both cases.
            if (typesItemDrop == 0) { 
                other.gameObject.GetComponent<PlayerPVP>().ChangeWeaponOL(randomWeapon + 1, 0, true, numberColor);
            }
            else
            {
                other.gameObject.GetComponent<PlayerPVP>().ChangeWeaponOL(randomWeapon, typesItemDrop, false, numberColor);
            }
            // The destroy runs on the master client through PhotonNetwork.Destroy, which removes
            // the object across the room.
            photonView.RPC("DestroyObject", PhotonTargets.MasterClient);
        }
    }

    [PunRPC]
    void DestroyObject()
    {
        PhotonNetwork.Destroy(gameObject);
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // The writer sends type, colour and item in that order, and the reader takes them back in
        // the same order. Changing the order on one side alone breaks the sync.
        if (stream.isWriting)
        {
            // Write what u want to send
            stream.SendNext(typesItemDrop);
            stream.SendNext(numberColor);
            stream.SendNext(randomWeapon);
        }
        else
        {
            // Read what u want to receive
            int receivedType = (int)stream.ReceiveNext();
            int receivedColor = (int)stream.ReceiveNext();
            int receivedWeapon = (int)stream.ReceiveNext();
            // Out-of-range values are dropped, and the item keeps its last applied look instead of
            // ChangeItem indexing past the end of an array.
            if (IsItemInRange(receivedType, receivedColor, receivedWeapon))
            {
                ChangeItem(receivedType, receivedColor, receivedWeapon);
            }
        }
    }

    private bool IsItemInRange(int _typesItemDrop, int _numberColor, int _randomWeapon)
    {
        // Each case checks both arrays that ChangeItem indexes for that type. For example, type 0
        // with index 11 fails because nameItemWeapon only has indices 0 to 10. The default case
        // checks only nameItem, because ChangeItem sets no sprite for other types.
        if (!InRange(GameManager.colorLight, _numberColor))
        {
            return false;
        }
        switch (_typesItemDrop)
        {
            case 0:
                return InRange(GameManager.namespriteWeapon, _randomWeapon) && InRange(nameItemWeapon, _randomWeapon);
            case 1:
                return InRange(GameManager.namespriteHead, _randomWeapon) && InRange(nameItem, _randomWeapon);
            case 2:
                return InRange(GameManager.namespriteArmor, _randomWeapon) && InRange(nameItem, _randomWeapon);
            case 3:
                return InRange(GameManager.namespriteGlove, _randomWeapon) && InRange(nameItem, _randomWeapon);
            case 4:
                return InRange(GameManager.namespriteLeg, _randomWeapon) && InRange(nameItem, _randomWeapon);
            default:
                return InRange(nameItem, _randomWeapon);
        }
    }

    /// <summary>
    /// Accepts any ICollection, such as an array. A null collection or a negative index returns
    /// false.
    /// </summary>
    private static bool InRange(ICollection items, int index)
    {
        return items != null && index >= 0 && index < items.Count;
    }
}
