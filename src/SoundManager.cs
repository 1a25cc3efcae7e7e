/*
 * Plays random tracks from ListOfTracks in a loop, with a two-second gap between them; the same
 * track can be picked twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public List<AudioClip> ListOfTracks;

	private AudioSource _source;
	
	void Start()
	{
		_source = GetComponent<AudioSource>();
		// Range's upper bound is exclusive, so with 3 tracks rand is 1 to 3 and the index 0 to 2;
		// an empty list fails here.
		int rand = UnityEngine.Random.Range(1, ListOfTracks.Count + 1);
		_source.clip = ListOfTracks[rand - 1];
		_source.Play();
		StartCoroutine(playMusic());
	}

	IEnumerator playMusic()
	{
		while (true)
		{
			yield return new WaitForSeconds(_source.clip.length);
			int rand = UnityEngine.Random.Range(1, ListOfTracks.Count + 1);
			_source.clip = ListOfTracks[rand - 1];
			yield return new WaitForSeconds(2f);
			Debug.Log("Change music track");
			_source.Play();
		}
	}

	void Update()
	{

	}
}
