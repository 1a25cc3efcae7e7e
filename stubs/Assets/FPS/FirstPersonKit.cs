// Stand-in for the first-person kit (player, camera, weapons, damage, enemy AI): plain data that the
// game's scripts read and write. Movement, shooting and the AI's behaviour are not here.
using System.Collections;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;
    public float maximumHitPoints = 100f;
    public float maxRegenHealth = 100f;
    public bool restarting;
}

public class CameraControl : MonoBehaviour
{
    public GameObject weaponObj;
}

public class PlayerWeapons : MonoBehaviour
{
    public GameObject[] weaponOrder;

    // Makes the weapon with that number the only active one.
    public IEnumerator SelectWeapon(int weapon, bool noSwitchAnimation, bool sortWeapons)
    {
        foreach (var w in weaponOrder)
            w.SetActive(w.GetComponent<WeaponBehavior>().weaponNumber == weapon);
        yield break;
    }
}

public class WeaponBehavior : MonoBehaviour
{
    public bool haveWeapon;
    public int weaponNumber;
    public int damage;
}

public class CharacterDamage : MonoBehaviour
{
    public float hitPoints = 100f;
}

public class AI : MonoBehaviour { }
