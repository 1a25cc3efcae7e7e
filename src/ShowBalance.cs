/*
 * Writes the player's gold or crystal count from MainDataBase into a text field every frame, so
 * MainDataBase.DataBase must already be set.
 */
using UnityEngine;

public enum MoneyType {
	Gold, Crystal
}

public class ShowBalance : MonoBehaviour
{
	public MoneyType MoneyType;
	
	public TMPro.TextMeshProUGUI CountText;

	void OnEnable()
	{
	}

	void Update()
	{
		switch (MoneyType)
		{
			case MoneyType.Gold:
				CountText.text = MainDataBase.DataBase.MoneyCount.ToString();
				break;
			case MoneyType.Crystal:
				CountText.text = MainDataBase.DataBase.CrystalCount.ToString();
				break;
		}
	}
}
