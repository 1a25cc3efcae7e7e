/*
 * LoadLevel only activates the Loading object; any loading then comes from that object's own
 * components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartGame : MonoBehaviour
{
	public GameObject Loading;

	void Start()
	{

	}

	public void LoadLevel(int level)
	{
		Loading.SetActive(true);
	}

	IEnumerator loadLevel(int level)
	{
		yield return new WaitForSeconds(3);
	}

	void Update()
	{

	}
}
