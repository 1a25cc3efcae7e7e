/*
 * Menu control that writes the chosen difficulty to RuntimeDataBase; a change on each toggle calls
 * a method that stores Easy, Normal or Hard.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiffToogleController : MonoBehaviour {
    public Toggle EasyT;
    public Toggle NormalT;
    public Toggle HardT;
    // Use this for initialization
    void OnEnable () {
		
	}

    void Awake()
    {
        // The bool argument is discarded, so each handler runs on any change of its toggle,
        // whether it turns on or off.
        EasyT.onValueChanged.AddListener((a) => { easySelect(); });
        NormalT.onValueChanged.AddListener((a) => { normalSelect(); });
        HardT.onValueChanged.AddListener((a) => { hardSelect(); });

        // Turning Easy on here fires its listener when it was off, which makes Easy the starting
        // choice.
        EasyT.isOn = true;

    }

    void easySelect()
    {
        Debug.Log("[DiffToogleController] Select easy mode");
        RuntimeDataBase.RuntimeDataBaseManager.Difficult = DifficultConfig.Easy;
    }

    void normalSelect()
    {
        Debug.Log("[DiffToogleController] Select normal mode");
        RuntimeDataBase.RuntimeDataBaseManager.Difficult = DifficultConfig.Normal;
    }

    void hardSelect()
    {
        Debug.Log("[DiffToogleController] Select hard mode");
        RuntimeDataBase.RuntimeDataBaseManager.Difficult = DifficultConfig.Hard;
    }
}
