/*
 * Maps two menu toggles to the terrain setting in RuntimeDataBase.
 */
using UnityEngine;
using UnityEngine.UI;

public class TerrainToogleController : MonoBehaviour
{
    public Toggle StandartT;
    public Toggle WinterT;

    void OnEnable()
    {
    }
    void Awake()
    {
        WinterT.onValueChanged.AddListener((a) => winterSelect());
        StandartT.onValueChanged.AddListener((a) => standartSelect());
        // Set after the listeners are added, so turning it on writes Normal terrain; a toggle that
        // is already on raises no event and writes nothing.
        StandartT.isOn = true;
    }

    void winterSelect()
    {
        Debug.Log("[TerrainToogleController] Select winter");
        RuntimeDataBase.RuntimeDataBaseManager.RuntimeTerrain = RuntimeTerrainConfig.Snow;
    }

    void standartSelect()
    {
        Debug.Log("[TerrainToogleController] Select standart");
        RuntimeDataBase.RuntimeDataBaseManager.RuntimeTerrain = RuntimeTerrainConfig.Normal;
    }
}
