// Stand-in for the dungeon generator: Build lays NumCells cells on an 8-unit grid by a random walk
// from the seed, each cell a Waypoint on the floor. No geometry is made.
using System.Collections.Generic;
using UnityEngine;

namespace DungeonArchitect
{
    public class DungeonModel
    {
        public List<GameObject> Cells = new List<GameObject>();
    }

    public class Dungeon : MonoBehaviour
    {
        public DungeonModel ActiveModel;
        public Builders.Grid.GridDungeonConfig Config => GetComponent<Builders.Grid.GridDungeonConfig>();

        /// <summary>
        /// Build here never calls OnPostDungeonBuild on DungeonEventListener components, unlike
        /// Dungeon Architect, which notifies its listeners after a build; only DestroyDungeon
        /// notifies them.
        /// </summary>
        public void Build()
        {
            var random = new System.Random((int)Config.Seed);
            var model = new DungeonModel();
            var taken = new HashSet<(int, int)>();
            int x = 0, z = 0;
            while (model.Cells.Count < Config.NumCells)
            {
                if (taken.Add((x, z)))
                {
                    var cell = new GameObject("Cell" + model.Cells.Count);
                    cell.transform.parent = transform;
                    cell.transform.position = transform.position + new Vector3(x * 8, 0, z * 8);
                    cell.AddComponent<Waypoint>();
                    model.Cells.Add(cell);
                }
                int step = random.Next(4);
                x += step == 0 ? 1 : step == 1 ? -1 : 0;
                z += step == 2 ? 1 : step == 3 ? -1 : 0;
            }
            ActiveModel = model;
        }

        public void DestroyDungeon()
        {
            if (ActiveModel != null)
                foreach (var cell in ActiveModel.Cells) Destroy(cell);
            ActiveModel = null;
            foreach (var listener in GetComponents<DungeonEventListener>()) listener.OnDungeonDestroyed(this);
        }
    }

    public class DungeonEventListener : MonoBehaviour
    {
        public virtual void OnPostDungeonBuild(Dungeon dungeon, DungeonModel model) { }
        public virtual void OnDungeonDestroyed(Dungeon dungeon) { }
    }

    public class Waypoint : MonoBehaviour { }
}

namespace DungeonArchitect.Builders.Grid
{
    public class GridDungeonConfig : MonoBehaviour
    {
        public uint Seed;
        public int NumCells = 10;
    }
}
