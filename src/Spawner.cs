/*
 * An empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}
}
