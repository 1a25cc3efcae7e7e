/*
 * Toggles full-screen mode on click, keeping the button sprite and Check.FS in step.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FullScreen : MonoBehaviour, IPointerClickHandler
{
	
	public Sprite On;
	public Sprite Off;
	
	/// <summary>
	/// Re-applies the stored flag to both screen and sprite each time the menu opens.
	/// </summary>
	void OnEnable()
	{
		if (Check.FS)
		{
			GetComponent<UnityEngine.UI.Image>().sprite = On;
			Screen.fullScreen = true;
		}
		else
		{
			GetComponent<UnityEngine.UI.Image>().sprite = Off;
			Screen.fullScreen = false;
		}
	}

	void Update()
	{

	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (Check.FS)
		{
			GetComponent<UnityEngine.UI.Image>().sprite = Off;
			Check.FS = false;
			Screen.fullScreen = false;
		}
		else 
		{
			GetComponent<UnityEngine.UI.Image>().sprite = On;
			Check.FS = true;
			Screen.fullScreen = true;
		}
	}
}
