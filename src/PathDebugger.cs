/*
 * Each frame, draws a ray for the body's velocity in local space and two crossed lines marking the
 * snap hit location.
 */
using UnityEngine;

public class PathDebugger : MonoBehaviour
{
	private Rigidbody2D rigidBody;
	private BubbleSnap bubbleSnap;
	private Vector3 hitLocation;
	private static Vector3 offset = new Vector3(0.25f, 0.25f);
	private static Vector3 staggeredOffset = new Vector3(0.25f, -0.25f);

	protected void Start()
	{
		rigidBody = GetComponent<Rigidbody2D>();
		bubbleSnap = GetComponent<BubbleSnap>();
		// The hit location is read only once, so the cross stays where it was at Start.
		hitLocation = bubbleSnap.HitLocation;
	}

	protected void Update()
	{
		//Local-vector visualization
		Debug.DrawRay(transform.position, transform.InverseTransformDirection(rigidBody.velocity));

		//Generic Visualization
		Debug.DrawLine(hitLocation + offset, hitLocation - offset);
		Debug.DrawLine(hitLocation + staggeredOffset, hitLocation - staggeredOffset);
	}
}
