/*
 * Exercises each screen end to end through the Screens helpers and checks the scene objects, text
 * meshes, sprite names and GameManager static fields that each one leaves behind. Every test
 * inherits ScreenTest, so the statics a test sets are put back afterwards and the scene is
 * cleared. Find looks up scene objects by name. Notices collects the types of notice popups.
 * Output captures console lines such as the sound cues.
 */
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test for what each screen does, as the example runs it.
public class JobTests : ScreenTest {
	[Fact]
	public void Coin_ShowsTheCoinsDropped() {
		// The coin screen shows coinDropfollowStage as plain decimal text.
		string text = Screens.Coin().textMeshCoin.text;
		Assert.Equal(GameManager.coinDropfollowStage.ToString(), text);
	}

	[Fact]
	public void Jewels_EquipInACraftSlotAndJoinInTheBoxes() {
		// These three statics are set before the screen is built; TutorialNoSave is checked
		// further down to move from 2 to 3 after the first drop.
		GameManager.idItem = 0;
		GameManager.Tutorial = 3;
		GameManager.TutorialNoSave = 2;
		SystemJewel system = Screens.Jewels(0, 1, 1, 2, 1, 2, 1, 2);
		Assert.Equal("sapphire2", GameManager.ListJewels[1].GetComponent<tk2dSprite>().spriteName);
		// The first drop puts a ruby1 sprite under Craft0 and disables the slot's collider so it
		// takes nothing more. It also stores 100 in IdJewelss[0] and moves the first listed jewel
		// to (-3, -2, 0), with three jewels still listed.
		Screens.Drop(0, 0, 2);
		GameObject slot = Find("Craft0");
		Assert.Equal("ruby1", slot.transform.GetChild(0).GetComponent<tk2dSprite>().spriteName);
		Assert.False(slot.GetComponent<Collider2D>().enabled);
		Assert.Equal(100, GameManager.IdJewelss[0]);
		Assert.Equal(3, GameManager.ListJewels.Count);
		Assert.Equal(new Vector3(-3, -2, 0), GameManager.ListJewels[0].transform.position);
		Assert.Equal(3, GameManager.TutorialNoSave);
		// After that drop, the tutorial hand prefab has been instantiated and the object named
		// handTutorial is gone.
		Assert.NotNull(Find("prefabHand(Clone)"));
		Assert.Null(Find("handTutorial"));
		// The join preview stays hidden through two more drops and only appears after the third.
		Screens.Drop(1, 0, 4);
		Screens.Drop(2, 2, 4);
		Assert.False(system.spriteGemJoin.gameObject.activeSelf);
		Screens.Drop(3, 4, 4);
		// At that point both join arrays hold three matching entries, type 1 and level 2, and the
		// preview shows sapphire3.
		Assert.Equal(new[] { 1, 1, 1 }, GameManager.typeJoinJewel);
		Assert.Equal(new[] { 2, 2, 2 }, GameManager.levelJoinJewel);
		Assert.Equal("sapphire3", system.spriteGemJoin.spriteName);
		Assert.True(system.spriteGemJoin.gameObject.activeSelf);
	}

	[Fact]
	public void History_ShowsTheBattleJustWonFirst() {
		// Winning first leaves a history record. The history screen therefore hides its no-battle
		// text and fills the first row with the opponent's name, power 8400, the kr flag, the
		// victory sprite and the up arrow.
		Screens.Win(0);
		HistoryPVP history = Screens.History();
		Assert.False(history.TextNoBattle.activeSelf);
		Assert.True(history.HistoryBoard[0].activeSelf);
		Assert.Equal("Mina Park", history.nameEnemy[0].text);
		Assert.Equal("8400", history.PowerEnemy[0].text);
		Assert.Equal("kr", history.flag[0].GetComponent<tk2dSprite>().spriteName);
		Assert.Equal("victory", history.spriteWin[0].spriteName);
		Assert.Equal("up", history.spriteRank[0].GetComponent<tk2dSprite>().spriteName);
	}

	[Fact]
	public void Info_ShowsTheEquippedPlayerWithItsWings() {
		InfoPlayerController info = Screens.Info();
		// Of the 13 player views, only index 3 is active, and of its three wing objects only the
		// middle one is.
		Assert.Equal(new[] { 3 }, Enumerable.Range(0, 13).Where(i => info.InfoPlayer[i].activeSelf));
		GameObject[] wings = info.InfoPlayer[3].GetComponent<EquipmentClothsController>().wings;
		Assert.Equal(new[] { false, true, false }, wings.Select(w => w.activeSelf));
	}

	[Fact]
	public void ItemDrop_ShowsFallsAndIsTakenAndCopied() {
		ItemDropPVP item = Screens.Itemdrop();
		// The dropped item sits at y -1.5 with gravity off, and after being taken it is no longer
		// in Engine.scene.
		Assert.Equal(-1.5f, item.transform.position.y);
		Assert.Equal(0, item.GetComponent<Rigidbody2D>().gravityScale);
		Assert.DoesNotContain(item.gameObject, Engine.scene);
		PlayerPVP player = Find("PlayerPVP").GetComponent<PlayerPVP>();
		// Taking it sets the player's first equip id to 7 and colour to 3, and the skeleton's
		// weapon_front slot then holds SpriteWeapon0.
		Assert.Equal(new[] { 7, 3 }, new[] { player.idEquip[0], player.colorEquip[0] });
		Assert.Equal("SpriteWeapon0", player.GetComponentInChildren<SkeletonRenderer>().skeleton.FindSlot("weapon_front").Attachment.Name);
		// The remote copy shows weapon7 in both sprites and the name Brutality, coloured by
		// colorLight at the same index 3.
		ItemDropPVP copy = Find("RemoteCopy").GetComponent<ItemDropPVP>();
		Assert.Equal("weapon7", copy.spriteItemDrop.spriteName);
		Assert.Equal("weapon7", copy.spriteLight.spriteName);
		Assert.Equal("Brutality", copy.nameItemDrop.text);
		Assert.Equal(GameManager.colorLight[3], copy.nameItemDrop.color);
		// Touching a Platform-tagged object and then reading the values 0, 3, 6 from a non-writing
		// stream still leaves the copy's gravity at 0.
		Screens.Touch(copy, new GameObject("Platform") { tag = "Platform" });
		copy.OnPhotonSerializeView(new PhotonStream(false, new object[] { 0, 3, 6 }), null);
		Assert.Equal(0, copy.GetComponent<Rigidbody2D>().gravityScale);
	}

	[Fact]
	public void Lose_PostsTheLossAndShowsBothSides() {
		LosePVP lose = null;
		// The lose sound is seen as a captured console line, and a successful post raises no
		// notice popup.
		Assert.Contains("sound: clipLose", Output(() => lose = Screens.Lose(0)));
		Assert.Empty(Notices());
		Assert.True(lose.systemButton.activeSelf);
		// After a loss the ranks stay at 5 for the player and 4 for the enemy; the win test shows
		// them swapped.
		Assert.Equal(new[] { "Lv 48", "5", "Mina Park", "4", "Lv 51" }, new[] { lose.textMeshLevelPlayer.text, lose.textMeshRankPlayer.text,
			lose.textMeshnameEnemy.text, lose.textMeshRankEnemy.text, lose.textMeshLevelEnemy.text });
		Assert.Equal("fr", lose.flagPlayer.GetComponent<tk2dSprite>().spriteName);
		// The enemy marker is raised to 0.75 and the player marker is shrunk to 0.9, the reverse
		// of the win screen's -0.75 and 1.1, compared to 3 decimal places.
		Assert.Equal(0.75f, lose.RankEnemy.transform.localPosition.y, 3);
		Assert.Equal(0.9f, lose.RankPlayer.transform.localScale.x, 3);
		// The loss is recorded too, so the history's first row now shows the lose sprite.
		Assert.Equal("lose", Screens.History().spriteWin[0].spriteName);
		// Built with argument 1, the screen still shows its buttons but hides RankALL.
		lose = Screens.Lose(1);
		Assert.True(lose.systemButton.activeSelf);
		Assert.False(lose.RankALL.activeSelf);
	}

	[Fact]
	public void Pick_PutsThePlayerOfTheWeaponUnderItself() {
		// The picked item gets as its first child an instantiated clone named after the Player/3
		// prefab.
		Assert.Equal("Player/3(Clone)", Screens.Pick().transform.GetChild(0).gameObject.name);
	}

	[Fact]
	public void Reward_ShowsAndClaimsOnce() {
		// LANG is switched to Vietnamese so that the reward and notice texts come out localized,
		// and Dispose puts it back.
		Environment.SetEnvironmentVariable("LANG", "vi_VN.UTF-8");
		RewardPVP reward = Screens.Reward();
		Assert.Equal("5", reward.textMeshRank.text);
		Assert.StartsWith("Bạn có thể", reward.textMeshNoti.text);
		Assert.Equal("500", reward.textMeshReward.text);
		Assert.True(reward.btnRecevie.activeSelf);
		// The first claim posts notice type 15 with the reward message, adds 500 gems and hides
		// the claim button.
		Screens.Receive(reward);
		Assert.Equal(new[] { 15 }, Notices());
		Assert.Equal("Bạn đã nhận được phần thưởng.", Find("Notifice(Clone)").GetComponent<NotificeController>().textMeshNoti.text);
		Assert.Equal(500, GameManager.totalGem);
		Assert.False(reward.btnRecevie.activeSelf);
		// A second claim posts type 2 and adds nothing. A freshly built screen also keeps the
		// button hidden, so the claim is remembered beyond this screen.
		Screens.Receive(reward);
		Assert.Equal(new[] { 15, 2 }, Notices());
		Assert.Equal(500, GameManager.totalGem);
		Assert.False(Screens.Reward().btnRecevie.activeSelf);
	}

	[Fact]
	public void Top_ShowsTheBestPlayersAndMe() {
		TopPVP top = Screens.Top();
		// The top row shows power 9800 and the vn flag, exactly 10 name rows are filled, and the
		// own row shows power 7950, rank 5, the literal YOU and the fr flag.
		Assert.Equal(new[] { "9800", "Ann", "vn" }, new[] { top.textMeshPower[0].text, top.textMeshnameTop[0].text, top.Flag[0].GetComponent<tk2dSprite>().spriteName });
		Assert.Equal(10, top.textMeshnameTop.Count(t => t.text != ""));
		Assert.Equal(new[] { "7950", "5", "YOU", "fr" }, new[] { top.textmeshMyPower.text, top.textmeshMyRank.text, top.textMeshMyname.text, top.MyFlag.GetComponent<tk2dSprite>().spriteName });
	}

	[Fact]
	public void UIPVP_PlaysResetsDropsAndWinsPausesAndLeaves() {
		// The value is set to 9 to show that starting the match resets it to 0.
		GameManager.coinDropfollowStage = 9;
		UIPVP ui = null;
		// Either AudioClipClip0 or AudioClipClip1 may be played, so the pattern accepts both
		// digits.
		Assert.Matches("sound: AudioClipClip[01]", Output(() => ui = Screens.Uipvp()));
		Assert.Equal(0, GameManager.coinDropfollowStage);
		// A background whose name starts with BG is placed under posInstanceBG, and two item drops
		// are spawned.
		Assert.StartsWith("BG", Find("posInstanceBG").transform.GetChild(0).gameObject.name);
		Assert.Equal(2, Engine.scene.Count(g => g.name == "itemdropPVP(Clone)"));
		// By the end only the win panel is shown, pause is up with timeScale 0, and the Shop scene
		// has been loaded.
		Assert.Equal(new[] { true, false, false, false }, new[] { ui.systemWin, ui.systemLose, ui.systemJoytick, ui.Huong }.Select(g => g.activeSelf));
		Assert.True(ui.systemPause.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Shop", SceneManager.loadedScene);
	}

	[Fact]
	public void Weapon_PutsEachSpriteOnItsSlot() {
		WeaponPVP weapon = Screens.Weapon(null);
		// With keepLoaderInMemory off, ChangeWeapon runs once by message and once directly, after
		// which weapon_back holds SpriteWeapon1.
		weapon.keepLoaderInMemory = false;
		weapon.gameObject.SendMessage("ChangeWeapon");
		weapon.ChangeWeapon();
		Assert.Equal("SpriteWeapon1", weapon.GetComponent<SkeletonRenderer>().skeleton.FindSlot("weapon_back").Attachment.Name);
	}

	[Fact]
	public void Win_PostsTheWinAndTheRankChange() {
		WinPVP win = null;
		Assert.Contains("sound: clipWin", Output(() => win = Screens.Win(0)));
		Assert.Empty(Notices());
		// A win moves MyRanking to 4 and swaps the shown ranks, 4 for the player and 5 for the
		// enemy.
		Assert.Equal(4, GameManager.MyRanking);
		Assert.True(win.systemButton.activeSelf);
		Assert.Equal(new[] { "Lv 48", "4", "Mina Park", "5", "Lv 51" }, new[] { win.textMeshLevelPlayer.text, win.textMeshRankPlayer.text,
			win.textMeshnameEnemy.text, win.textMeshRankEnemy.text, win.textMeshLevelEnemy.text });
		Assert.Equal("kr", win.flagEnemy.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(-0.75f, win.RankEnemy.transform.localPosition.y, 3);
		Assert.Equal(1.1f, win.RankPlayer.transform.localScale.x, 3);
		// The top list reflects the win as well, with a different name now at index 3.
		Assert.Equal("Lucas", Screens.Top().textMeshnameTop[3].text);
		// Built with argument 1, the screen still shows its buttons but hides RankALL.
		win = Screens.Win(1);
		Assert.True(win.systemButton.activeSelf);
		Assert.False(win.RankALL.activeSelf);
	}
}
