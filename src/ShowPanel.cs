/*
 * On click, plays the shared click sound if one exists and activates every panel in the Panel
 * array.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShowPanel : MonoBehaviour, IPointerClickHandler
{
	public GameObject[] Panel;
	void OnEnable()
	{
		
	}

	void Update()
	{

	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (Clocksound.SoundManager != null)
		{
			Clocksound.SoundManager.PlayClip();
		}
		foreach (var item in Panel)
			item.SetActive(true);
	}
}
