using UnityEngine;

/// <summary>
/// The trail a power-up leaves; the prefab spawns a copy of itself where asked.
/// </summary>
public class PowerUpTrailController : MonoBehaviour
{
	public void SpawnAtLocation(Vector3 location)
	{
		Instantiate(gameObject, location, Quaternion.identity);
	}
}
