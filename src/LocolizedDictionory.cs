/// <summary>
/// Fixed English UI strings: bonus labels, the pick-up prompt, and the colored bonus names that
/// PickUpBonusEvent appends to that prompt.
/// </summary>
public static class LocolizedDictionory 
{
	public static string _extre_bp_01 = "Bonus Damage";
	public static string _extre_bp_02 = "Bonus Max HP";
	public static string _extre_bp_03 = "Crystals";
	public static string _extre_bp_04 = "Health Bottle";
	public static string _extre_bp_05 = "Max. Health Bottles Count";
	public static string _extre_bp_06 = "Level Up";
	public static string _extre_bp_07 = "Bonus EXP";

	/// <summary>
	/// Uses TextMeshPro rich-text color tags; joined with a _descr_txt_ entry it reads, for
	/// example, "Press F to pick up Crystals", and the leading space in each entry keeps the words
	/// apart.
	/// </summary>
	public static string _descr_main_01 = "Press <color=#00DFFFFF>F</color> to pick up";

	public static string _descr_txt_01 = "<color=#FF002FFF> Bonus Damage</color>";
	public static string _descr_txt_02 = "<color=#FF002FFF> Bonus Max HP</color>";
	public static string _descr_txt_03 = "<color=#FF002FFF> Crystals</color>";
	public static string _descr_txt_04 = "<color=#FF002FFF> Health Bottle</color>";
	public static string _descr_txt_05 = "<color=#FF002FFF> Bonus Max. Health Bottles Count</color>";
	public static string _descr_txt_06 = "<color=#FF002FFF> Bonus Exp</color>";
}
