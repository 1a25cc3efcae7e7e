/*
 * Maps three menu toggles to the weather setting in RuntimeDataBase, with the standard toggle
 * meaning no weather.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeatherToogleController : MonoBehaviour
{
    public Toggle SnowT;
    public Toggle RainT;
    public Toggle StandartT;

    void OnEnable()
    {


    }

    void Awake()
    {
        // The listeners ignore the new value, so a toggle being turned off also writes its
        // weather.
        SnowT.onValueChanged.AddListener((a) => snowSelect());
        RainT.onValueChanged.AddListener((a) => rainSelect());
        StandartT.onValueChanged.AddListener((a) => standartSelect());

        // Set after the listeners are added, so turning it on writes None; a toggle that is
        // already on raises no event.
        StandartT.isOn = true;
    }

    void snowSelect()
    {
        Debug.Log("[WeatherToogleController] Select snow");
        RuntimeDataBase.RuntimeDataBaseManager.RuntimeWeather = RuntimeWeatherConfig.Snow;
    }

    void rainSelect()
    {
        Debug.Log("[WeatherToogleController] Select rain");
        RuntimeDataBase.RuntimeDataBaseManager.RuntimeWeather = RuntimeWeatherConfig.Rain;

    }

    void standartSelect()
    {
        Debug.Log("[WeatherToogleController] Select standart");
        RuntimeDataBase.RuntimeDataBaseManager.RuntimeWeather = RuntimeWeatherConfig.None;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
