/*
 * Plays the shared button click. Awake publishes this instance through the static SoundManager,
 * and PlayClip plays the click clip once on the AudioSource beside it.
 */
using UnityEngine;

public class Clocksound : MonoBehaviour
{
	//Доступ к объекту из других классов без создания нового экземпляра класса Clocksound
	public static Clocksound SoundManager;

	public AudioClip ClickClip;

	private AudioSource source;

	void Awake()
	{
		SoundManager = this;
		source = GetComponent<AudioSource>();
	}

	public void PlayClip()
	{
		source.PlayOneShot(ClickClip);
	}
}
