/*
 * Each frame sets the item's height from the time while keeping x and z, so it floats up and down.
 */
using UnityEngine;

public class ShakingPickUpItem : MonoBehaviour
{
	private Transform myTransform;
	void Start()
	{
		myTransform = GetComponent<Transform>();
	}

	void Update()
	{
		// PingPong moves y between 0 and 4 and back as the time grows, starting from 1.4.
		myTransform.position = new Vector3(transform.position.x, Mathf.PingPong(Time.time + 0.8f + 0.6f, 4), transform.position.z);
	}
}
