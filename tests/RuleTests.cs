/*
 * Covers the branches the screens depend on: each reward tier by rank, history rows for attacks
 * and defences, rejected network values, the win and lose order, rejected jewel drops and both
 * behaviours when the server cannot be reached. Battles are posted straight to the server with
 * WWWForm so that the history has known rows to show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the screens rest on.
public class RuleTests : ScreenTest {
	[Theory]
	[InlineData(1, "u1", "gem2", "1000", 1000, 0)]
	[InlineData(2, "u2", "gem2", "800", 800, 0)]
	[InlineData(3, "u3", "gem2", "700", 700, 0)]
	[InlineData(10, "u4", "gem2", "500", 500, 0)]
	[InlineData(50, "u6", "gem2", "350", 350, 0)]
	[InlineData(100, "u7", "gem2", "250", 250, 0)]
	[InlineData(1000, "u8", "gem2", "150", 150, 0)]
	[InlineData(10000, "u9", "Coin", "50000", 0, 50000)]
	[InlineData(10001, "u10", "Coin", "10000", 0, 10000)]
	public void Reward_EachTierShowsAndAddsItsReward(int rank, string user, string sprite, string text, int gems, int coins) {
		// Each row uses a distinct user, so every claim is that user's first. Ranks up to 1000 pay
		// gems with the gem2 sprite and ranks beyond pay coins, so rank 10000 pays 50000 and rank
		// 10001 pays 10000.
		GameManager.MyRanking = rank;
		GameManager.userID = user;
		RewardPVP reward = Screens.Reward();
		Assert.Equal(new[] { sprite, text }, new[] { reward.spriteGem.spriteName, reward.textMeshReward.text });
		Screens.Receive(reward);
		Assert.Equal(new[] { gems, coins }, new[] { GameManager.totalGem, GameManager.totalCoin });
	}

	/// <summary>
	/// Posts one battle record, where victory 1 means the attacker won and 0 means it lost; a
	/// non-null error fails the test.
	/// </summary>
	static void Battle(string attacker, string defender, int victory) {
		WWWForm form = new WWWForm();
		form.AddField("pvpHistory", "");
		form.AddField("userID", attacker);
		form.AddField("comperitID", defender);
		form.AddField("victory", victory);
		Assert.Null(new WWW("https://game-server.example/PvPBattle.php", form).error);
	}

	[Fact]
	public void History_ShowsEachResultOfAttackAndDefence() {
		// Seen from u11, these are a defence lost, a defence won, an attack won and an attack
		// lost, which match rows 0 to 3 below in that order.
		Battle("u7", "u11", 1);
		Battle("u9", "u11", 0);
		Battle("u11", "u9", 1);
		Battle("u11", "u10", 0);
		GameManager.userID = "u11";
		HistoryPVP history = Screens.History();
		Assert.Equal(new[] { "lose", "victory", "victory", "lose" }, history.spriteWin.Take(4).Select(s => s.spriteName));
		// Only rows 1 and 3 show an enemy rank and an arrow, up and then down. The defence rows
		// keep the enemy at x 0 and the attack rows move it to -4.3.
		Assert.Equal(new[] { "-", "9", "-", "7" }, history.RankEnemy.Take(4).Select(t => t.text));
		Assert.Equal(new[] { false, true, false, true }, history.spriteRank.Take(4).Select(s => s.activeSelf));
		Assert.Equal(new[] { "up", "down" }, new[] { history.spriteRank[1], history.spriteRank[3] }.Select(s => s.GetComponent<tk2dSprite>().spriteName));
		Assert.Equal(new[] { 0, 0, -4.3f, -4.3f }, history.ENemy.Take(4).Select(t => t.localPosition.x));
		// Only four battles involve u11, so the fifth row stays hidden.
		Assert.False(history.HistoryBoard[4].activeSelf);
	}

	[Fact]
	public void History_NoBattleShowsTheText() {
		// No battle in these tests involves u12, so the no-battle text shows.
		GameManager.userID = "u12";
		HistoryPVP history = Screens.History();
		Assert.True(history.TextNoBattle.activeSelf);
		Assert.False(history.HistoryBoard[0].activeSelf);
	}

	[Fact]
	public void ItemDrop_RemoteCopyIgnoresOutOfRangeValues() {
		ItemDropPVP copy = Screens.Item(new GameObject("RemoteCopy"));
		copy.StartItem(1, 0, 16);
		// Each of these four value sets is rejected, as the unchanged head17 from StartItem shows;
		// the in-range set 0, 4, 10 then gives weapon11.
		foreach (object[] values in new[] { new object[] { 0, 0, 11 }, new object[] { 1, 5, 0 }, new object[] { 4, 0, -1 }, new object[] { 7, 0, 17 } })
			copy.OnPhotonSerializeView(new PhotonStream(false, values), null);
		Assert.Equal(new[] { "head17", "Vengeance" }, new[] { copy.spriteItemDrop.spriteName, copy.nameItemDrop.text });
		copy.OnPhotonSerializeView(new PhotonStream(false, new object[] { 0, 4, 10 }), null);
		Assert.Equal(new[] { "weapon11", "Illusion" }, new[] { copy.spriteItemDrop.spriteName, copy.nameItemDrop.text });
	}

	[Fact]
	public void UIPVP_LoseThenWinChangesNothingAndNoSoundMutes() {
		// With key_sound at 0, the gameplay music is muted after one frame.
		GameManager.key_sound = 0;
		UIPVP ui = Screens.Match();
		Screens.Frames(1);
		Assert.True(ui.BGMusic_GamePlay.mute);
		// Calling Win after Lose keeps the lose panel, so the first result sticks.
		ui.Lose();
		ui.Win();
		Assert.Equal(new[] { false, true }, new[] { ui.systemWin.activeSelf, ui.systemLose.activeSelf });
	}

	[Fact]
	public void Jewels_OverASlotOfAnotherTypeOrWithNoItemOrReleasedOffItNothingHappens() {
		GameManager.idItem = 0;
		// The three drops go into a slot of another type, go in with idItem at -1, and are
		// released at 9, 9 away from every slot. None of them equips, so the slot stays empty with
		// its collider on.
		Screens.Jewels(1, 1, 0, 1);
		Screens.Drop(0, 0, 2);
		GameManager.idItem = -1;
		Screens.Drop(1, 0, 2);
		GameManager.idItem = 0;
		Screens.Drop(1, 9, 9);
		Assert.Equal(2, GameManager.ListJewels.Count);
		Assert.Equal(0, Find("Craft0").transform.childCount);
		Assert.True(Find("Craft0").GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void NoConnection_AReadingScreenCloses() {
		// With the server unreachable, a screen that only reads posts notice type 2 with the
		// connection message and removes itself.
		NoConnection();
		TopPVP top = Screens.Top();
		Assert.Equal(new[] { 2 }, Notices());
		Assert.Equal("Connection failed, please try again.", Find("Notifice(Clone)").GetComponent<NotificeController>().textMeshNoti.text);
		Assert.DoesNotContain(top.gameObject, Engine.scene);
	}

	[Fact]
	public void NoConnection_APostingScreenShowsItsButtons() {
		// A screen that posts a result stays instead, shows its buttons and keeps MyRanking at 5.
		NoConnection();
		WinPVP win = Screens.Win(0);
		Assert.Equal(new[] { 2 }, Notices());
		Assert.True(win.systemButton.activeSelf);
		Assert.Equal(5, GameManager.MyRanking);
	}
}
