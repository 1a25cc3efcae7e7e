/*
 * Exposes the stored unlock count through a static instance set in Awake, where the count is also
 * read with a default of 1, so a mission list enabled before Start already sees it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelDataBase : MonoBehaviour
{
	//Доступ к объекту из других классов без создания нового экземпляра класса LoadLevelDataBase
	public static LoadLevelDataBase LevelDataBase;

	public int UnlockLevelCount;

	void Awake()
	{
		LevelDataBase = this;
		UnlockLevelCount = PlayerPrefs.GetInt(StringManager.UnlockLevelCount, 1);
	}
	void Start()
	{
		Debug.Log("[LoadLevelDataBase] Unlock level count:  " + UnlockLevelCount);
	}

	void Update()
	{

	}
}
