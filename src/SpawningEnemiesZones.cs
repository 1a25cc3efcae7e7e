/*
 * At start, finds the Flesh-tagged NPC colliders inside this box and deactivates their objects;
 * the player entering the trigger activates them, and leaving deactivates them again. The editor
 * gizmo shows the zone as a faint red box.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawningEnemiesZones : MonoBehaviour
{
	public int targetLayer;
	private BoxCollider collider;
	private Collider[] allOverlappingColliders;
	private List<GameObject> enemiesList = new List<GameObject>();

	void Start()
	{
		// GetMask returns a bit mask, which OverlapBox takes as its layer filter.
		targetLayer = LayerMask.GetMask("NPCs");
		collider = GetComponent<BoxCollider>();
		disableAllEnemiesInTrigger(collider);
	}

	void disableAllEnemiesInTrigger(BoxCollider col)
	{
		// OverlapBox takes half extents, hence size / 2; the box is the collider's, offset and scaled.
		allOverlappingColliders = Physics.OverlapBox(transform.TransformPoint(col.center), Vector3.Scale(col.size, transform.lossyScale) / 2f, transform.rotation, targetLayer);
		foreach (var item in allOverlappingColliders)
		{
			if (item.CompareTag("Flesh"))
			{
				enemiesList.Add(item.gameObject);
				Debug.Log(item.gameObject.name);
			}
		}

		foreach (var enemy in enemiesList)
			enemy.SetActive(false);
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			foreach (var enemy in enemiesList)
			{
				// Skips enemies destroyed since start.
				if (enemy != null)
				{
					enemy.SetActive(true);
				}
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			foreach (var enemy in enemiesList)
			{
				if (enemy != null)
				{
					enemy.SetActive(false);
				}
			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = new Color(1f, 0f, 0f, 0.15f);
		Gizmos.DrawCube(transform.TransformPoint(GetComponent<BoxCollider>().center), Vector3.Scale(GetComponent<BoxCollider>().size, transform.lossyScale));
	}

	void Update()
	{

	}
}
