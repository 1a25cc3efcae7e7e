/*
 * On click, loads the mission scene whose number is held by the nearest LoadLevelLogic on this
 * object or its parents.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LoadLevelButtonEvents : MonoBehaviour, IPointerClickHandler
{
	void Start()
	{
		
	}

	void Update()
	{

	}

	public void OnPointerClick(PointerEventData eventData)
	{
		SceneManager.LoadScene("Mission" + GetComponentInParent<LoadLevelLogic>().LoadingSceneIndex);
	}
}
