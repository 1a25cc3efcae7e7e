/*
 * Exposes the stored unlock count through a static instance set in Awake; the count is read in
 * Start with a default of 1, so readers see 0 before then.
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
	}
	void Start()
	{
		UnlockLevelCount = PlayerPrefs.GetInt(StringManager.UnlockLevelCount, 1);
		Debug.Log("[LoadLevelDataBase] Unlock level count:  " + UnlockLevelCount);
	}

	void Update()
	{

	}
}
