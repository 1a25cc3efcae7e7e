/*
 * After Dungeon Architect builds a dungeon, this listener clears earlier spawns and places enemies
 * at a random subset of scene waypoints. It picks templates from the array for the current
 * difficulty. Each spawn is snapped onto the navigation mesh and parented under parentObject,
 * which is the only record of what was spawned. Rebuilding or destroying the dungeon deletes those
 * children.
 */
using System.Collections.Generic;
using DungeonArchitect;
using UnityEngine;
using UnityEngine.AI;

namespace DAShooter
{
    public class RuntimeNPCSpawner : DungeonEventListener
    {
        /// <summary>
        /// Spawned NPCs are parented here; if this is null, nothing is tracked and old NPCs are
        /// never removed.
        /// </summary>
        public GameObject parentObject;
        
        public GameObject[] npcTemplatesEasy;
        public GameObject[] npcTemplatesNormal;
        public GameObject[] npcTemplatesHard;
        
        public Vector3 npcOffset = Vector3.zero;
        /// <summary>
        /// Chance per waypoint, compared with Random.value in the range 0 to 1: 0.25 spawns at
        /// about one waypoint in four, and 0 spawns at none.
        /// </summary>
        public float spawnProbability = 0.25f;
        
        public override void OnPostDungeonBuild(Dungeon dungeon, DungeonModel model)
        {
            RebuildNPCs();
        }

        public void RebuildNPCs()
        {
            DestroyOldNpcs();
            // Only the Easy array is checked, so an empty Easy array disables spawning on every
            // difficulty.
            if (npcTemplatesEasy.Length == 0)
            {
                return;
            }
            Waypoint[] waypoints = FindObjectsOfType<Waypoint>();
            foreach (Waypoint waypoint in waypoints)
            {
                if (Random.value < spawnProbability)
                {
                    Vector3 position = waypoint.transform.position + npcOffset;
                    position = GetValidPointOnNavMesh(position);
                    // A difficulty not listed here spawns nothing at this waypoint.
                    switch (RuntimeDataBase.RuntimeDataBaseManager.Difficult)
                    {
                        case DifficultConfig.Easy:
                            int indexEasy = Random.Range(0, npcTemplatesEasy.Length);
                            var npcTemplateEasy = npcTemplatesEasy[indexEasy];
                            // The integer overload of Random.Range excludes its upper bound, so
                            // the yaw is 0 to 269 degrees.
                            var pickEasy = Instantiate(npcTemplateEasy, position, Quaternion.Euler(0, Random.Range(0,270), 0));
                            if (parentObject != null)
                            {
                                pickEasy.transform.parent = parentObject.transform;
                            }
                            
                            break;
                        case DifficultConfig.Normal:
                            int indexNormal = Random.Range(0, npcTemplatesNormal.Length);
                            var npcTemplateNormal = npcTemplatesNormal[indexNormal];
                            var pickNormal = Instantiate(npcTemplateNormal, position,Quaternion.Euler(0, Random.Range(0,270), 0));
                            if (parentObject != null)
                            {
                                pickNormal.transform.parent = parentObject.transform;
                            }
                            break;
                        case DifficultConfig.Hard:
                            int indexHard = Random.Range(0, npcTemplatesHard.Length);
                            var npcTemplateHard = npcTemplatesHard[indexHard];
                            var pickHard = Instantiate(npcTemplateHard, position, Quaternion.Euler(0, Random.Range(0,270), 0));
                            if (parentObject != null)
                            {
                                pickHard.transform.parent = parentObject.transform;
                            }
                            break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the nearest navmesh point within 4 units of the given position. If none is found
        /// it returns the position unchanged, so an NPC may still be placed off the mesh.
        /// </summary>
        private Vector3 GetValidPointOnNavMesh(Vector3 position)
        {
            if (NavMesh.SamplePosition(position, out NavMeshHit hit, 4f, NavMesh.AllAreas))
            {
                return hit.position;
            }
            return position;
        }
        
        public override void OnDungeonDestroyed(Dungeon dungeon)
        {
            DestroyOldNpcs();
        }

        private void DestroyOldNpcs()
        {
            if (parentObject == null)
            {
                return;
            }
            // Children are copied into a list first because DestroyImmediate removes a child at
            // once. Inside a loop over childCount, that would shift the indices and skip every
            // other child.
            List<GameObject> children = new List<GameObject>();
            Transform parentTransform = parentObject.transform;
            for (int i = 0; i < parentTransform.childCount; i++)
            {
                GameObject npcChild = parentTransform.GetChild(i).gameObject;
                children.Add(npcChild);
            }

            foreach (GameObject child in children)
            {
                // Destroy is deferred to the end of the frame and is only allowed in play mode; in
                // the editor DestroyImmediate is needed.
                if (Application.isPlaying)
                {
                    Destroy(child);
                }
                else
                {
                    DestroyImmediate(child);
                }
            }
        }
    }
}
