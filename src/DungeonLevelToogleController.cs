/*
 * Menu control for dungeon size. Five toggles map to levels 1 to 5, and the level is stored in
 * RuntimeDataBase as DunLevel. RuntimeController turns that value into a cell count, for example 1
 * gives 16 cells and 5 gives 34. Level 1 is switched on in Awake so that its listener sets the
 * starting value.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonLevelToogleController : MonoBehaviour {
    public Toggle Level1T;
    public Toggle Level2T;
    public Toggle Level3T;
    public Toggle Level4T;
    public Toggle Level5T;
    // Use this for initialization
    void OnEnable () {
		
	}

    void Awake()
    {
        // Each listener passes its own fixed level and ignores the toggle's new state, so it runs
        // on any change.
        Level1T.onValueChanged.AddListener((a) => { dunModeSelect(1); });
        Level2T.onValueChanged.AddListener((a) => { dunModeSelect(2); });
        Level3T.onValueChanged.AddListener((a) => { dunModeSelect(3); });
        Level4T.onValueChanged.AddListener((a) => { dunModeSelect(4); });
        Level5T.onValueChanged.AddListener((a) => { dunModeSelect(5); });
        Level1T.isOn = true;

    }

    void dunModeSelect(int index)
    {
        // Cases 1 to 5 all log and store the index the same way; any other index is ignored and
        // leaves DunLevel unchanged.
        switch (index)
        {
            case 1:
                Debug.Log("[DungeonLevelToogleController] Select dun gen mode + "+index);
                RuntimeDataBase.RuntimeDataBaseManager.DunLevel = index;
                break;
            case 2:
                Debug.Log("[DungeonLevelToogleController] Select dun gen mode + " + index);
                RuntimeDataBase.RuntimeDataBaseManager.DunLevel = index;
                break;
            case 3:
                Debug.Log("[DungeonLevelToogleController] Select dun gen mode + " + index);
                RuntimeDataBase.RuntimeDataBaseManager.DunLevel = index;
                break;
            case 4:
                Debug.Log("[DungeonLevelToogleController] Select dun gen mode + " + index);
                RuntimeDataBase.RuntimeDataBaseManager.DunLevel = index;
                break;
            case 5:
                Debug.Log("[DungeonLevelToogleController] Select dun gen mode + " + index);
                RuntimeDataBase.RuntimeDataBaseManager.DunLevel = index;
                break;
            default:
                break;
        }
    }
}
