/*
 * Spawns the assigned trail prefab at this object's current position.
 */
using UnityEngine;

public class PowerUpTrailSpawner : MonoBehaviour
{
	[SerializeField]
	private PowerUpTrailController trailPrefab;
	
	public void SpawnPowerUpTrail()
	{
		trailPrefab.SpawnAtLocation(transform.position);
	}
}
