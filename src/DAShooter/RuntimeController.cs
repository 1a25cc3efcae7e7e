/*
 * Builds a fresh dungeon when its scene loads, using settings the menu stored in RuntimeDataBase.
 * Awake applies the weather and terrain choices to camera filters and the material replacer, then
 * CreateNewLevel seeds the generator and sets its cell count from DunLevel. The RebuildLevel
 * coroutine spreads its steps over frames. It destroys the old dungeon, builds the new one,
 * enables the nav mesh object and spawns enemies, then hides the waiting panel.
 */
using UnityEngine;
using System.Collections;
using DungeonArchitect;
using EternalCrypt;
using System.Collections.Generic;

namespace DAShooter
{
    /// <summary>
    /// This monobehaviour component controls how dungeon levels are generated at runtime
    /// </summary>
    public class RuntimeController : MonoBehaviour
    {
        public CameraFilterPack_Atmosphere_Rain_Pro RainComponent;
        public CameraFilterPack_3D_Snow SnowComponent;
        public MaterialReplacer MaterialReplacerConfig;
        /// <summary>
        /// Assigned in Awake, so Instance returns whichever RuntimeController woke last.
        /// </summary>
        static RuntimeController instance;
        public static RuntimeController Instance { get { return instance; } }

        RuntimeNPCSpawner npcSpawner;

        public DungeonArchitect.Dungeon dungeon;
        public GameObject WaitingPanel;
        public GameObject NavMeshObj;

        public DungeonArchitect.Builders.Grid.GridDungeonConfig GridConfig;


        void Awake()
        {
            instance = this;
            npcSpawner = GetComponent<RuntimeNPCSpawner>();


            // None changes nothing. Rain or Snow enables only the matching filter, and neither
            // filter is disabled here.
            switch (RuntimeDataBase.RuntimeDataBaseManager.RuntimeWeather)
            {
                case RuntimeWeatherConfig.None:
                    break;
                case RuntimeWeatherConfig.Rain:
                    RainComponent.enabled = true;
                    break;
                case RuntimeWeatherConfig.Snow:
                    SnowComponent.enabled = true;
                    break;
                default:
                    break;
            }
            switch (RuntimeDataBase.RuntimeDataBaseManager.RuntimeTerrain)
            {
                case RuntimeTerrainConfig.Normal:
                    // Snow terrain turns the material replacer on, and Normal terrain turns it
                    // off.
                    MaterialReplacerConfig.enabled = false;
                    break;
                case RuntimeTerrainConfig.Snow:
                    MaterialReplacerConfig.enabled = true;
                    break;
                default:
                    break;
            }

            CreateNewLevel();
        }



        /// <summary>
        /// Instantiates a new dungeon level
        /// </summary>
        public void CreateNewLevel()
        {
            // Random.value lies between 0 and 1, so scaling it by int.MaxValue and flooring gives
            // a different seed for each level.
            int newSeed = Mathf.FloorToInt(UnityEngine.Random.value * int.MaxValue);
            dungeon.Config.Seed = (uint)newSeed;
            //Задать количество комнат
            switch (RuntimeDataBase.RuntimeDataBaseManager.DunLevel)
            {
                // DunLevel sets the room count: 1 gives 16, 2 gives 22, 3 gives 29, 4 gives 37 and
                // 5 gives 34. Any other value keeps the count already in the config.
                case 1:
                    dungeon.Config.NumCells = 16;
                    break;
                case 2:
                    dungeon.Config.NumCells = 22;
                    break;
                case 3:
                    dungeon.Config.NumCells = 29;
                    break;
                case 4:
                    dungeon.Config.NumCells = 37;
                    break;
                case 5:
                    dungeon.Config.NumCells = 34;
                    break;
                default:
                    break;
            }
           


            // The build runs as a coroutine so its steps can be spread across several frames.
            StartCoroutine(RebuildLevel(dungeon));
        }

        IEnumerator RebuildLevel(DungeonArchitect.Dungeon dungeon)
        {
            // Yielding a plain number waits a single frame, so the later yields of 3 also wait
            // only one frame each.
            yield return 0;
            dungeon.DestroyDungeon();
            yield return 0;
            Debug.Log("Построение данжа");
            dungeon.Build();

            yield return 3;
            Debug.Log("Построение навмеша");
            // The nav mesh object is switched on only after the new dungeon has been built.
            NavMeshObj.SetActive(true);
            yield return 3;
            Debug.Log("Спавн врагов");
            npcSpawner.OnPostDungeonBuild(dungeon, dungeon.ActiveModel);

            // Any enemy spawned within 1 unit of the player is destroyed. This needs an object
            // tagged Player to exist, because its position is read directly.
            GameObject player = GameObject.FindGameObjectWithTag(GameTags.Player);
            var enemyControllers = FindObjectsOfType<AI>();
            Vector3 playerPosition = player.transform.position;
            foreach (AI controller in enemyControllers)
            {
                GameObject enemy = controller.gameObject;
                float dist = (playerPosition - enemy.transform.position).magnitude;
                if (dist < 1.0f)
                {
                    Destroy(enemy);
                }
            }
            // The waiting panel is hidden only after every build and spawn step has finished.
            WaitingPanel.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {

        }

      




    }
}
