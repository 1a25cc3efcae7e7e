/*
 * When enabled, restores normal time, fills the bar over four seconds, plays a click, then loads
 * build index LoadedLevel, while Update spins an image at 120 degrees per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanel : MonoBehaviour
{
	public Image RotatedImage;
	public int LoadedLevel;
	private Vector3 rotationEuler;
	public Image Bar;
	void OnEnable(){
		// WaitForSeconds uses scaled time, so a paused game would stall the sequence.
		Time.timeScale = 1f;
    	StartCoroutine(go());
	}
	
	private IEnumerator go()
    {
        yield return new WaitForSeconds(1f);
        Bar.fillAmount += 0.2f;

        yield return new WaitForSeconds(1f);
        Bar.fillAmount += 0.2f;

        yield return new WaitForSeconds(1f);
        Bar.fillAmount += 0.2f;
		
		 yield return new WaitForSeconds(1f);
        // From empty, three steps of 0.2 plus 0.4 fill the bar to 1.
        Bar.fillAmount += 0.4f;

		yield return new WaitForSeconds(1f);
		Clocksound.SoundManager.PlayClip();
		    
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(LoadedLevel);
    }

	void Update()
	{
		RectTransform rt = RotatedImage.GetComponent<RectTransform>();

		rotationEuler -=  Vector3.forward*(120)*Time.deltaTime;
		rt.rotation = Quaternion.Euler(rotationEuler);
	}
}
