/*
 * Each frame resets the item's height while keeping x and z.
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
		// PingPong(1.4, 4) is 1.4, so y is always 1.4.
		myTransform.position = new Vector3(transform.position.x, Mathf.PingPong(0.8f + 0.6f, 4), transform.position.z);
	}
}
