// Stand-in for the anti-cheat library: the scripts only name its namespace in a using.
namespace CodeStage.AntiCheat.ObscuredTypes {
	class Unused { }
}
