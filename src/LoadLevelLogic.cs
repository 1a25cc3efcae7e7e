/*
 * Each frame, shows either a mission button's number and start button or its lock image, based on
 * flags that LoadLevelManager sets.
 */
using TMPro;
using UnityEngine;

public class LoadLevelLogic : MonoBehaviour
{
	public int LoadingSceneIndex;
	public bool isLocked;
	public bool isCurrentLevel;
	
	public TextMeshProUGUI LevelText;
	public GameObject LockImage;
	public GameObject StartBtn;

	void OnEnable() {
		
	}
	void Update()
	{
		// True here means playable: the number shows and the lock image is hidden.
		if (isLocked)
		{
			LevelText.text = LoadingSceneIndex.ToString();
			LockImage.SetActive(false);
			if (isCurrentLevel) {
				StartBtn.SetActive(true);
			} else {
				StartBtn.SetActive(false);
			}
		}
		else
		{
			LockImage.SetActive(true);
			StartBtn.SetActive(false);
		}
	}
}
