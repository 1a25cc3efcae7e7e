/*
 * Plays the shared click on any pointer click, skipping it when no Clocksound.SoundManager exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaySoundOnButtonPress : MonoBehaviour, IPointerClickHandler
{
	void Start()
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
	}
}
