// Stand-in for the camera filter pack (rain, snow) and the material replacer: renderer parts whose
// enabled flag the game switches; they draw nothing.
using UnityEngine;

public class CameraFilterPack_Atmosphere_Rain_Pro : MonoBehaviour { }

public class CameraFilterPack_3D_Snow : MonoBehaviour { }

namespace EternalCrypt
{
    public class MaterialReplacer : MonoBehaviour { }
}
