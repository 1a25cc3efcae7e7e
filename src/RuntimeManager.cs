/*
 * Publishes itself as a static instance for other scripts such as the level exit, and 1.4 seconds
 * after start sets both health bottle counts to eight.
 */
using System.Collections;
using static MainDataBase;
using UnityEngine;

public class RuntimeManager : MonoBehaviour
{
    public static RuntimeManager Manager;


    public GameObject EndPanel;


    private void Awake()
    {
        Manager = this;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1.4f);
        DataBase.MaximumHealthBottleCount = 8;
        DataBase.HealthBottleCount = 8;
    }
    
    void Update()
    {
    }
}
