/*
 * One of two graphics buttons, chosen by qa: a click switches the toggles, sets the quality level
 * and records it in Check.G, which OnEnable reads back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public enum Quality {
	Fast, Good
}

public class GraphicsSettingSelection : MonoBehaviour, IPointerClickHandler
{
	public Quality qa;
	public Toggle Fast;
	public Toggle Good;
	void OnEnable()
	{
		switch (Check.G)
        {
			case Grap.Fast:
			Good.isOn = false;
			Fast.isOn = true;
			break;
			case Grap.Good:
			Good.isOn = true;
			Fast.isOn = false;
			break;
			}
	}

	void Update()
	{

	}

	public void OnPointerClick(PointerEventData eventData)
	{
		switch (qa) {
			case Quality.Fast:
				Good.isOn = false;
				Fast.isOn = true;
				// Indexes 0 and 1 are the project's first two quality levels; true applies the
				// costly changes too.
				QualitySettings.SetQualityLevel(0, true);
				Check.G = Grap.Fast;
				break;
			case Quality.Good:
				Good.isOn = true;
				Fast.isOn = false;
				QualitySettings.SetQualityLevel(1, true);
				Check.G = Grap.Good;
				break;
		}
	}
}
