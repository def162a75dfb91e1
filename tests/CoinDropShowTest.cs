using UnityEngine;
using Xunit;

public class CoinDropShowTest {
	[Fact]
	public void ShowsTheCoinsDroppedInTheStage() {
		Engine.Clear();
		CoinDropShow coin = new GameObject("CoinDropShow").AddComponent<CoinDropShow>();
		coin.textMeshCoin = new GameObject("textMeshCoin").AddComponent<tk2dTextMesh>();
		GameManager.coinDropfollowStage = 7;
		Engine.Frame();
		Assert.Equal("7", coin.textMeshCoin.text);
		GameManager.coinDropfollowStage = 0;
	}
}
