// Does the engine's part: builds each screen's objects as its scene would, runs frames, does the clicks and touches,
// and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	static void Main(string[] args) {
		// With no names, or any name not in Screens.all, only the list of names prints and nothing
		// runs.
		if (args.Length == 0 || args.Any(a => !Screens.all.ContainsKey(a))) {
			Console.WriteLine("screens: " + string.Join(" ", Screens.all.Keys));
			return;
		}
		// Setup must come first: screens read the players, the server address and the placeholder
		// assets it leaves.
		Screens.Setup();
		// Screens share static state in order: Scene clears objects, but GameManager fields,
		// Time.time and the registered assets carry over.
		foreach (string screen in args) Screens.Show(screen);
	}
}

public static class Screens {
	public static InfoPVPEnemy me;
	/// <summary>
	/// lose and win show type 0, print, then build the screen again with type 1; reward clicks
	/// receive twice so both replies print.
	/// </summary>
	public static Dictionary<string, Action> all = new Dictionary<string, Action> {
		["coin"] = () => Coin(), ["jewels"] = () => Jewels(), ["history"] = () => History(), ["info"] = () => Info(),
		["itemdrop"] = () => Itemdrop(), ["lose"] = () => { Lose(0); Print(); Lose(1); }, ["pick"] = () => Pick(),
		["reward"] = () => { RewardPVP r = Reward(); Print(); Receive(r); Print(); Receive(r); }, ["top"] = () => Top(),
		["uipvp"] = () => Uipvp(), ["weapon"] = () => Weapon(), ["win"] = () => { Win(0); Print(); Win(1); }
	};

	// The game server's stand-in, the player's state as the rest of the game leaves it, and the assets.
	public static void Setup() {
		// WWW sends every request to the host in GAME_SERVER_URL, so setting it beforehand skips
		// the local server.
		if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null) {
			int port = GameServer.FreePort();
			new GameServer(port);
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
		}
		// Fields are split on '#': id, name, power, rank, level, country; fewer than six, or a
		// non-number in power, rank or level, throws.
		List<InfoPVPEnemy> players = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "players.txt")).Select(l => l.Split('#'))
			.Select(f => new InfoPVPEnemy(f[0], f[1], int.Parse(f[2]), int.Parse(f[3]), int.Parse(f[4]), f[5])).ToList();
		// The fifth line is the player, so the file needs at least five lines.
		me = players[4];
		GameManager.userID = me.UseID;
		GameManager.MyRanking = me.Rank;
		GameManager.MyCountry = me.Country;
		GameManager.lvPlayer = me.Level;
		GameManager.idWeapon = 3;
		GameManager.idWing = 1;
		// The opponent ranks exactly one above: for rank 5 it is rank 4; First throws if no one
		// has that rank.
		DataController.EnemyPVP.Add(players.First(p => p.Rank == me.Rank - 1));
		// Twenty empty objects, the seven names plus Player/0 to Player/12, taken out of the scene
		// so Resources.Load returns them.
		foreach (string art in new[] { "UI/LoadingPVP", "BG1", "BG2", "BG3", "BG4", "BG5", "BG6" }.Concat(Enumerable.Range(0, 13).Select(i => "Player/" + i)))
			Resources.assets[art] = Prefab(new GameObject(art));
		Resources.assets["UI/Notifice"] = Prefab(Add<NotificeController>("Notifice").gameObject);
	}

	public static void Show(string screen) {
		Console.WriteLine("== " + screen);
		// Every public static GameManager field as text, so only those the screen changes print,
		// as "GameManager.Tutorial: 0 -> 3" on the jewels screen.
		Dictionary<string, string> before = State();
		all[screen]();
		Print();
		foreach (var pair in State().Where(p => before[p.Key] != p.Value)) Console.WriteLine("  GameManager." + pair.Key + ": " + before[pair.Key] + " -> " + pair.Value);
	}

	static Dictionary<string, string> State() {
		// Arrays and lists join with commas, so IndexposCraft reads 0,0,0 and a change inside
		// shows; null reads as empty.
		return typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.Static)
			.ToDictionary(f => f.Name, f => f.GetValue(null) is System.Collections.IEnumerable e && !(e is string) ? string.Join(",", e.Cast<object>()) : "" + f.GetValue(null));
	}

	// Each active object with its position, scale, text and sprite.
	public static void Print() {
		// Creation order; prefabs, destroyed objects and children of inactive objects are left
		// out.
		foreach (GameObject g in Engine.scene.Where(g => g.activeInHierarchy)) {
			string line = "  " + PathOf(g.transform) + " (" + g.transform.position.x + ", " + g.transform.position.y + ")";
			if (g.transform.localScale.x != 1) line += " x" + g.transform.localScale.x;
			if (g.GetComponent<tk2dTextMesh>() != null) line += " \"" + g.GetComponent<tk2dTextMesh>().text + "\"";
			if (g.GetComponent<TextMesh>() != null) line += " \"" + g.GetComponent<TextMesh>().text + "\"";
			if (g.GetComponent<tk2dSprite>() != null) line += " sprite " + g.GetComponent<tk2dSprite>().spriteName;
			// Sprite colour first, else text colour; plain white is left out.
			Color? c = g.GetComponent<tk2dSprite>()?.color ?? g.GetComponent<tk2dTextMesh>()?.color;
			if (c != null && !c.Equals(new Color(1, 1, 1, 1))) line += " colour (" + c.Value.r + ", " + c.Value.g + ", " + c.Value.b + ")";
			Console.WriteLine(line);
		}
	}

	/// <summary>
	/// As in HistoryPVP/HistoryBoard0/flag0.
	/// </summary>
	static string PathOf(Transform t) { return (t.parent == null ? "" : PathOf(t.parent) + "/") + t.gameObject.name; }

	/// <summary>
	/// At 0.02 s a frame, the default is three seconds of game time.
	/// </summary>
	public static void Frames(int count = 150) { for (int i = 0; i < count; i++) Engine.Frame(); }

	/// <summary>
	/// The object stays whole out of the scene, so Instantiate can clone it.
	/// </summary>
	public static GameObject Prefab(GameObject g) {
		g.transform.parent = null;
		return Engine.ToAsset(g);
	}

	public static GameObject Flag(GameObject g) {
		g.AddComponent<tk2dSprite>();
		g.AddComponent<Renderer>();
		g.AddComponent<FlagsController>();
		return g;
	}

	static GameObject Of(object o) { return o as GameObject ?? ((Component)o).gameObject; }

	// Puts item i of each array under parents[i].
	static void Nest(System.Collections.IList parents, params System.Collections.IList[] items) {
		// The parents' count sets the rows: with boards b0 and b1, lists a and c put a0 and c0
		// under b0, a1 and c1 under b1.
		for (int i = 0; i < parents.Count; i++) foreach (var list in items) Of(list[i]).transform.parent = Of(parents[i]).transform;
	}

	public static T Add<T>(string name, GameObject parent = null, int count = 10) where T : Component {
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		return (T)Wire(g.AddComponent(typeof(T)), count);
	}

	// Gives each public GameObject or component field, and each array of them, a child object holding that component, as the scene would.
	public static Component Wire(Component script, int count = 10) {
		// Only the script's own public fields; DeclaredOnly leaves base-class fields out.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Fields outside UnityEngine.Object, and fields already set by an initializer or an
			// earlier Wire, are kept.
			if (!typeof(Object).IsAssignableFrom(type) || f.GetValue(script) != null) continue;
			if (!f.FieldType.IsArray) {
				f.SetValue(script, Make(script, type, f.Name));
				continue;
			}
			Array array = Array.CreateInstance(type, count);
			// Entries are named field plus index: flag0 to flag9 at the default count.
			for (int i = 0; i < count; i++) array.SetValue(Make(script, type, f.Name + i), i);
			f.SetValue(script, array);
		}
		return script;
	}

	static Object Make(Component owner, Type type, string name) {
		// Assets such as AudioClip are made bare, named after the field and kept out of the scene.
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) {
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		GameObject g = new GameObject(name);
		g.transform.parent = owner.transform;
		// A Transform field gets the child's own transform, as every GameObject already has one.
		return type == typeof(GameObject) ? g : type == typeof(Transform) ? g.transform : g.AddComponent(type);
	}

	static void Scene() {
		// The AudioController's Awake on the first frame sets AudioController.Instance.
		Engine.Clear();
		Add<AudioController>("AudioController");
	}

	public static CoinDropShow Coin() {
		Scene();
		CoinDropShow coin = Add<CoinDropShow>("CoinDropShow");
		for (int i = 0; i < 3; i++) {
			// The stage count rises by 5 before each of the three frames, so each print follows a
			// change.
			GameManager.coinDropfollowStage += 5;
			Engine.Frame();
			Console.WriteLine("  frame " + i + ": " + coin.textMeshCoin.text);
		}
		return coin;
	}

	// Jewels laid out in the grid; each one is dragged over a slot or box (a frame lets it see what is under it) and dropped.
	public static SystemJewel Jewels(params int[] typeLevel) {
		Scene();
		SystemJewel system = Add<SystemJewel>("SystemJewel");
		system.tag = "stjewel";
		system.transform.position = new Vector3(-3, -2, 0);
		ShopController shop = Add<ShopController>("ShopController");
		shop.tag = "Shop";
		// The hand becomes a prefab that ShopController.DeleteHandAndInstance clones at
		// posHand[TutorialNoSave].
		Prefab(shop.prefabHand);
		JewelEquiped equiped = Add<JewelEquiped>("JewelEquiped");
		equiped.gameObject.AddComponent<tk2dSprite>();
		Prefab(equiped.gameObject);
		for (int i = 0; i < 6; i++) {
			// Craft slots sit at y = 2 with indexType 0 to 2, join boxes at y = 4 with indexType
			// -1, both at x = 0, 2, 4; the collider makes each a unit box for Physics2D.Raycast.
			IndexJewels slot = Add<IndexJewels>(i < 3 ? "Craft" + i : "BoxJoin" + (i - 3));
			slot.gameObject.AddComponent<Collider2D>();
			slot.indexPos = i % 3;
			slot.indexType = i < 3 ? i : -1;
			slot.transform.position = new Vector3(i % 3 * 2, i < 3 ? 2 : 4, 0);
			if (i >= 3) slot.tag = "BoxJoin";
		}
		GameManager.ListJewels.Clear();
		// Arguments come in (type, level) pairs; jewel k gets IdJewel 100 + k, and an odd count
		// throws.
		for (int i = 0; i < typeLevel.Length; i += 2) {
			CreateJewels jewel = Add<CreateJewels>("Jewel" + i / 2);
			jewel.gameObject.AddComponent<tk2dSprite>();
			jewel.obj = jewel.gameObject;
			jewel.jewelEquiped = jewel.jewelEquipedJoin = equiped.gameObject;
			jewel.IdJewel = 100 + i / 2;
			jewel.types = typeLevel[i];
			jewel.levelJW = typeLevel[i + 1];
			GameManager.ListJewels.Add(jewel.gameObject);
		}
		// Five columns 1.2 apart from (-3, -2): jewel 5 lands at (-3, -3.2).
		system.SapXep();
		// Frame one runs Awake, Start and Update for the new scripts; frame two runs Update again.
		Frames(2);
		return system;
	}

	public static void Drop(int jewel, float x, float y) {
		GameObject obj = GameManager.ListJewels.First(j => j.GetComponent<CreateJewels>().IdJewel == 100 + jewel);
		obj.transform.position = new Vector3(x, y, 0);
		Frames(1);
		obj.SendMessage("create_Jewels");
		Frames(1);
	}

	static void Jewels() {
		GameManager.Tutorial = 3;
		GameManager.TutorialNoSave = 2;
		GameManager.idItem = 0;
		// Jewels 1 to 3, all type 1 level 2, go to the three join boxes: the match SystemJewel.GEM
		// needs to show sapphire3.
		Jewels(0, 1, 1, 2, 1, 2, 1, 2, 2, 3);
		Drop(0, 0, 2);
		Drop(4, 2, 2);
		Drop(1, 0, 4);
		Drop(2, 2, 4);
		Drop(3, 4, 4);
		// Jewel 4, dropped first on craft slot 1, is dropped again on craft slot 2.
		Drop(4, 4, 2);
	}

	public static HistoryPVP History() {
		Scene();
		HistoryPVP history = Add<HistoryPVP>("HistoryPVP");
		history.TextNoBattle.SetActive(false);
		// Each row's parts go under its board, so hiding a board hides the whole row.
		Nest(history.HistoryBoard, history.PowerEnemy, history.RankEnemy, history.spriteRank, history.flag, history.spriteWin, history.nameEnemy, history.YOU, history.ENemy);
		for (int i = 0; i < 10; i++) {
			history.HistoryBoard[i].SetActive(false);
			// Row i sits at y = -i below the HistoryPVP object.
			history.HistoryBoard[i].transform.localPosition = new Vector3(0, -i, 0);
			history.spriteRank[i].AddComponent<tk2dSprite>();
			Flag(history.flag[i]);
		}
		Frames();
		return history;
	}

	public static InfoPlayerController Info() {
		Scene();
		InfoPlayerController info = Add<InfoPlayerController>("InfoPlayerController", null, 13);
		// Each of the 13 players gets three wings for ChangeWing to choose among.
		foreach (GameObject player in info.InfoPlayer) Wire(player.AddComponent<EquipmentClothsController>(), 3);
		Frames(1);
		return info;
	}

	public static ItemDropPVP Item(GameObject g) {
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<PhotonView>();
		return (ItemDropPVP)Wire(g.AddComponent<ItemDropPVP>());
	}

	public static PlayerPVP Player() {
		PlayerPVP player = Add<PlayerPVP>("PlayerPVP");
		player.tag = "PlayerPVP";
		Weapon(player.gameObject);
		return player;
	}

	public static void Touch(Component item, GameObject other) {
		// The trigger is called directly; each call adds another Collider2D to other.
		item.gameObject.SendMessage("OnTriggerEnter2D", other.AddComponent<Collider2D>());
		Frames(1);
	}

	public static ItemDropPVP Itemdrop() {
		Scene();
		ItemDropPVP item = Item(new GameObject("ItemDropPVP")), copy = Item(new GameObject("RemoteCopy"));
		item.StartItem(0, 3, 6);
		Frames(10);
		Touch(item, new GameObject("Platform") { tag = "Platform" });
		// What item writes becomes copy's incoming data, read back in the same order.
		PhotonStream stream = new PhotonStream(true, null);
		item.OnPhotonSerializeView(stream, new PhotonMessageInfo());
		copy.OnPhotonSerializeView(new PhotonStream(false, stream.ToArray()), new PhotonMessageInfo());
		// A second read, of three hand-written values.
		copy.OnPhotonSerializeView(new PhotonStream(false, new object[] { 2, 9, 40 }), new PhotonMessageInfo());
		PlayerPVP player = Player();
		Print();
		Touch(item, player.gameObject);
		// The weapon entries that PlayerPVP.ChangeWeaponOL writes.
		Console.WriteLine("  PlayerPVP takes weapon " + player.idEquip[0] + ", colour " + player.colorEquip[0]);
		return item;
	}

	public static UIPVP Match() {
		Scene();
		UIPVP ui = Add<UIPVP>("UIPVP");
		foreach (GameObject panel in new[] { ui.systemPause, ui.systemWin, ui.systemLose }) panel.SetActive(false);
		Prefab(Item(ui.itemdropPVP).gameObject);
		return ui;
	}

	/// <summary>
	/// Null when no public field has that name.
	/// </summary>
	static object Field(object script, string name) { return script.GetType().GetField(name)?.GetValue(script); }

	// The match, with the win or lose panel (name: "Win" or "Lose") and its rank boards; UIPVP.Win or Lose shows it.
	static T Result<T>(string name, int type) where T : Component {
		UIPVP ui = Match();
		GameObject panel = (GameObject)Field(ui, "system" + name);
		T result = (T)Wire(panel.AddComponent(typeof(T)));
		// T needs a public field named type, or this throws.
		typeof(T).GetField("type").SetValue(result, type);
		new GameObject("Skeleton").AddComponent<SkeletonAnimation>().transform.parent = panel.transform;
		GameObject all = (GameObject)Field(result, "RankALL");
		all.SetActive(false);
		Of(Field(result, "systemButton")).SetActive(false);
		foreach (string side in new[] { "Enemy", "Player" }) {
			GameObject rank = (GameObject)Field(result, "Rank" + side);
			foreach (string part in new[] { "textMeshRank", "textMeshLevel", "textMeshname", "flag" })
				if (Field(result, part + side) != null) Of(Field(result, part + side)).transform.parent = rank.transform;
			rank.transform.parent = all.transform;
			// Enemy board 0.7 above, player board 0.7 below the middle of RankALL.
			rank.transform.localPosition = new Vector3(0, side == "Enemy" ? 0.7f : -0.7f, 0);
			Flag((GameObject)Field(result, "flag" + side));
		}
		Frames(5);
		ui.gameObject.SendMessage(name);
		Frames();
		return result;
	}

	public static LosePVP Lose(int type) { return Result<LosePVP>("Lose", type); }

	public static WinPVP Win(int type) { return Result<WinPVP>("Win", type); }

	public static UIPVP Uipvp() {
		UIPVP ui = Match();
		// 550 frames are 11 seconds of game time.
		Frames(550);
		ui.Win();
		ui.Lose();
		ui.gameObject.SendMessage("OnclickPause");
		ui.OnclickMenu();
		Frames(1);
		return ui;
	}

	public static PickPlayer Pick() {
		Scene();
		PickPlayer pick = Add<PickPlayer>("PickPlayer");
		Frames(1);
		return pick;
	}

	public static RewardPVP Reward() {
		Scene();
		RewardPVP reward = Add<RewardPVP>("RewardPVP");
		reward.btnRecevie.SetActive(false);
		Frames(5);
		return reward;
	}

	public static void Receive(RewardPVP reward) {
		reward.gameObject.SendMessage("OnclickbtnReceive");
		Frames(5);
	}

	public static TopPVP Top() {
		Scene();
		TopPVP top = Add<TopPVP>("TopPVP");
		// Taken from the player read in Setup.
		top.Mypower = me.Power;
		foreach (GameObject flag in top.Flag.Append(top.MyFlag)) Flag(flag);
		Frames(5);
		return top;
	}

	public static WeaponPVP Weapon(GameObject parent = null) {
		// Two entries per array, one for each weapon slot named below.
		WeaponPVP weapon = Add<WeaponPVP>("WeaponPVP", parent, 2);
		weapon.gameObject.AddComponent<SkeletonAnimation>();
		weapon.slotWeapon = new[] { "weapon_front", "weapon_back" };
		return weapon;
	}

	static void Weapon() {
		Scene();
		WeaponPVP weapon = Weapon(null);
		weapon.gameObject.SendMessage("ChangeWeapon");
		// Each slot's attachment name after ChangeWeapon.
		foreach (string slot in weapon.slotWeapon) Console.WriteLine("  slot " + slot + ": " + weapon.GetComponent<SkeletonRenderer>().skeleton.FindSlot(slot).Attachment.Name);
	}
}
