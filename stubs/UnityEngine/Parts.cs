// Stand-in for the Unity engine: cameras, colliders, layers, navigation, audio and assets. No rendering,
// no physics simulation and no sound output: audio is logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class Canvas : Behaviour { }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Vector3 center;
    }

    public static class Physics
    {
        // The colliders whose object stands inside the box and whose layer is in the mask.
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) =>
            Object.FindObjectsOfType<Collider>().Where(c =>
            {
                // Orientation is ignored here, and each collider counts as the single point at its
                // object's position, unlike Unity, which tests the collider's shape and size
                // against the rotated box.
                var d = c.transform.position - center;
                return (layerMask & (1 << c.gameObject.layer)) != 0
                    && Math.Abs(d.x) <= halfExtents.x && Math.Abs(d.y) <= halfExtents.y && Math.Abs(d.z) <= halfExtents.z;
            }).ToArray();
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        public static int NameToLayer(string layerName)
        {
            // An unknown name is added here as a new layer, unlike Unity, which returns -1 for a
            // layer that is not defined.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    // Editor drawing: nothing happens in a player.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Debug.Log("[AudioSource] Play " + clip?.name);
        public void PlayOneShot(AudioClip oneShot) => Debug.Log("[AudioSource] PlayOneShot " + oneShot?.name);
    }

    public class Sprite : Object { }

    public class Font : Object { }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // The floor is the plane y = 0: a point within maxDistance of it drops onto it.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // The areaMask argument is ignored in this stub.
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }
}
