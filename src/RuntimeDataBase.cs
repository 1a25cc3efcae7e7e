/*
 * Keeps one instance of the weather, terrain and difficulty settings and DunLevel across scene
 * loads, reachable through RuntimeDataBaseManager.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public enum DifficultConfig {
	Easy, Normal, Hard
}

public enum RuntimeWeatherConfig {
	None, Rain, Snow
}

public enum RuntimeTerrainConfig {
	Normal, Snow
}


public class RuntimeDataBase : MonoBehaviour
{
	public static RuntimeDataBase RuntimeDataBaseManager;

	public RuntimeWeatherConfig RuntimeWeather;
	public RuntimeTerrainConfig RuntimeTerrain;
	public DifficultConfig Difficult;

	public int DunLevel;

	void Awake()
	{
		if (RuntimeDataBaseManager != null && RuntimeDataBaseManager != this)
		{
			//Обьекты с отложенной загрузкой не загружаются асинхронно и обьект не переносится - DontDestroyOnLoad вызывается после полной загрузки уровня
			//По этому нужно уничтожить дублирующие обьекты
			Debug.Log("[RuntimeDataBase] Destroy data clone");
			Destroy(gameObject);
			return;
		}

		// Any later copy in another scene destroys itself above, so this first instance stays the
		// one reached through the static field.
		RuntimeDataBaseManager = this;

		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
	}

	void Update()
	{

	}
}
