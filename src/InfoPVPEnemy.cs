/// <summary>
/// A player's PvP profile, set in constructor order: id, name, power, rank, level, country.
/// </summary>
public class InfoPVPEnemy {
	public string UseID;
	public string Usename;
	public int Power;
	public int Rank;
	public int Level;
	public string Country;

	public InfoPVPEnemy(string userID, string usename, int power, int rank, int level, string country){
		UseID = userID;
		Usename = usename;
		Power = power;
		Rank = rank;
		Level = level;
		Country = country;
	}
}
