/*
 * Turns an object into a pick-up. When the player enters its trigger, a prompt names the bonus;
 * pressing F while inside applies the bonus through GameManager, hides the prompt and destroys the
 * object, and leaving the trigger hides the prompt again. isPick carries the in-range state from
 * the trigger callbacks to Update.
 */
using UnityEngine;

public enum PickUpBonusEventType
{
	BonusDamage,
	MaxBottleCount,
	HealthBottle,
	MaxHP,
	Crystals, BonusExp
}

public class PickUpBonusEvent : MonoBehaviour
{
	public PickUpBonusEventType PickUpBonusEventType;
	private bool isPick;
	/// <summary>
	/// Amount passed for crystals, max HP, damage and experience; the two bottle kinds are called
	/// without it.
	/// </summary>
	public int Count = 1;

	void Start()
	{
		
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			isPick = true;
			switch (PickUpBonusEventType)
			{
				case PickUpBonusEventType.Crystals:
					// The prompt reads "Press F to pick up" followed by the bonus name in red.
					GameManager.Manager.EnableActionCenterizedText(LocolizedDictionory._descr_main_01 + LocolizedDictionory._descr_txt_03);
					break;
				case PickUpBonusEventType.MaxHP:
					GameManager.Manager.EnableActionCenterizedText(LocolizedDictionory._descr_main_01 + LocolizedDictionory._descr_txt_02);
					break;
				case PickUpBonusEventType.MaxBottleCount:
					GameManager.Manager.EnableActionCenterizedText(LocolizedDictionory._descr_main_01 + LocolizedDictionory._descr_txt_05);
					break;
				case PickUpBonusEventType.BonusDamage:
					GameManager.Manager.EnableActionCenterizedText(LocolizedDictionory._descr_main_01 + LocolizedDictionory._descr_txt_01);
					break;
				case PickUpBonusEventType.HealthBottle:
					GameManager.Manager.EnableActionCenterizedText(LocolizedDictionory._descr_main_01 + LocolizedDictionory._descr_txt_04);
					break;
				case PickUpBonusEventType.BonusExp:
					GameManager.Manager.EnableActionCenterizedText(LocolizedDictionory._descr_main_01 + LocolizedDictionory._descr_txt_06);
					break;
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			isPick = false;
			GameManager.Manager.DisableActionCenterizedText();
		}
	}

	void Update()
	{
		// GetKeyDown is true only on the frame of the press, so one press applies the bonus once
		// before the object is destroyed.
		if (Input.GetKeyDown(KeyCode.F) && isPick)
		{
			switch (PickUpBonusEventType)
			{
				case PickUpBonusEventType.Crystals:
					GameManager.Manager.AddCrystals(Count);
					break;
				case PickUpBonusEventType.MaxHP:
					GameManager.Manager.AddBonusMaxHp(Count);
					break;
				case PickUpBonusEventType.MaxBottleCount:
					GameManager.Manager.AddMaximumHealtBottle();
					break;
				case PickUpBonusEventType.HealthBottle:
					GameManager.Manager.AddHealtBottle();
					break;
				case PickUpBonusEventType.BonusDamage:
					GameManager.Manager.AddBonusDamage(Count);
					break;
				case  PickUpBonusEventType.BonusExp:
					GameManager.Manager.AddBonusExp(Count);
					break;
			}
			// Clears the prompt before destroying the object so it does not stay on screen.
			GameManager.Manager.DisableActionCenterizedText();
			Destroy(gameObject);
		}
	}
}
