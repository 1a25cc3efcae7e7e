/*
 * Waits three seconds in total, across two delays, after the logo scene starts, then loads the
 * main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoScene : MonoBehaviour
{
	IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);

		yield return new WaitForSeconds(2f);

		SceneManager.LoadScene("MenuLevel");
	}

	void Update()
	{

	}
}
