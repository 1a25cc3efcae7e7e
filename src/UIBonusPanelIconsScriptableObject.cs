/*
 * An asset holding one sprite for each bonus kind, including level-up, for UI that shows bonuses.
 */
using System;
using UnityEngine;
using Object = System.Object;

public class UIBonusPanelIconsScriptableObject : ScriptableObject
{
	public Sprite BonusDamageImage;
	public Sprite BonusMaxHealthBottlesImage;
	public Sprite BonusHealthBottleImage;
	public Sprite BonusMaxHpImage;
	public Sprite BonusCrystalsImage;
	public Sprite BonusLevelImage;
	public Sprite BonusExpImage;
}
