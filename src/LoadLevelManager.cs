/*
 * On enable, marks the first UnlockLevelCount mission buttons as playable, numbers them from 1 and
 * makes the last one current.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadLevelManager : MonoBehaviour
{
	public List<GameObject> LevelbuttonsList;

	void OnEnable()
	{
		Debug.Log("[LoadLevelManager] Инициализация");
		// With a count of 3, buttons 0 to 2 get scenes 1 to 3 and button 2 is current; a count past
		// the buttons stops at the last one, which is then current.
		int count = Mathf.Min(LoadLevelDataBase.LevelDataBase.UnlockLevelCount, LevelbuttonsList.Count);
		for (int i = 0; i < count; i++)
		{
			
			if (i == count-1 || LoadLevelDataBase.LevelDataBase.UnlockLevelCount == 1) {
				LevelbuttonsList[i].GetComponent<LoadLevelLogic>().isCurrentLevel = true;
			}
			LevelbuttonsList[i].GetComponent<LoadLevelLogic>().isLocked = true;
			LevelbuttonsList[i].GetComponent<LoadLevelLogic>().LoadingSceneIndex = i + 1;
		}
	}

	void Update()
	{

	}
}
