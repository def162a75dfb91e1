/// <summary>
/// One entry of the PvP battle history as plain data, set once by the constructor: the battle id,
/// the opponent's id, name, rank, power and country, and the victory and isAttack values.
/// </summary>
public class InfoHistoryPVP {
	public int idBattle;
	public string idComperit;
	public string nameComperit;
	public int rankComperit;
	public int powerComperit;
	public string countryComperit;
	public int victory;
	public int isAttack;

	public InfoHistoryPVP(int idBattle, string idComperit, string nameComperit, int rankComperit, int powerComperit, string countryComperit, int victory, int isAttack){
		this.idBattle = idBattle;
		this.idComperit = idComperit;
		this.nameComperit = nameComperit;
		this.rankComperit = rankComperit;
		this.powerComperit = powerComperit;
		this.countryComperit = countryComperit;
		this.victory = victory;
		this.isAttack = isAttack;
	}
}
