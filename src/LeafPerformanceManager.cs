/*
 * Bubble performance manager that never changes layers.
 */
using UnityEngine;

public class LeafPerformanceManager : BubblePerformanceManager
{
	public override void UpdateLayer()
	{
		//do nothing
	}
}
