/*
 * Tests the power-up prefabs loaded through the asset service. It checks the triple power-up's
 * chain of delayed reactions, the bubble its first reaction picks, where the trail spawner puts
 * its trail, and the flipping of alternate bubble columns. Bubbles are built by hand as
 * GameObjects with a BubbleModelBehaviour and wrapped in a Bubble. After PlayerLoop runs frames,
 * results are read from ReactionEvent handlers on the event service and from OnDeath callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using PowerUps;
using Reaction;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PowerUpTests : GameTest
	{
		/// <summary>
		/// Clones the prefab at the given asset path, so tests move and change the copy, not the
		/// loaded asset.
		/// </summary>
		static GameObject Spawn(string path)
		{
			return Object.Instantiate(GlobalState.AssetService.LoadAsset<GameObject>(path));
		}

		[Fact]
		public void TheTriplePowerUpPopsEachScannedRingWithAGrowingDelay()
		{
			var deaths = new List<(float time, BubbleDeathType type)>();
			// Nine bubbles in a row along x, 0.5 units apart, from 0.5 to 4.5.
			for (int ring = 1; ring <= 9; ring++)
			{
				var go = new GameObject("Bubble" + ring);
				go.transform.position = new Vector3(ring * 0.5f, 0, 0);
				go.AddComponent<BubbleModelBehaviour>();
				new Bubble(go, BubbleType.Red).OnDeath += (bubble, type) => deaths.Add((Time.time, type));
			}
			var reactions = new List<(bool paused, float delay, int count)>();
			GlobalState.EventService.AddEventHandler<ReactionEvent>(e => reactions.Add((e.Reaction.Paused, e.Reaction.Delay, e.Reaction.Bubbles.Count)));

			Spawn("PowerUps/TriplePowerUp");
			PlayerLoop.Run(150);

			// Eight paused reactions of one bubble each, with delays 0, 0.5, up to 3.5; the ninth
			// bubble gets no reaction of its own.
			Assert.Equal(Enumerable.Range(0, 8).Select(i => (true, i * 0.5f, 1)), reactions);
			// Zipping the list with itself shifted by one pairs each death with the one before it,
			// so every gap between deaths must be about 0.5 seconds.
			Assert.All(deaths.Skip(1).Zip(deaths), pair => Assert.InRange(pair.First.time - pair.Second.time, 0.45f, 0.55f));
			// Seven pops and then a cull: eight deaths out of nine bubbles.
			Assert.Equal(Enumerable.Repeat(BubbleDeathType.Pop, 7).Append(BubbleDeathType.Cull), deaths.Select(death => death.type));
		}

		[Fact]
		public void TheTriplePowerUpReactsAroundWhereItLands()
		{
			for (int i = 0; i < 12; i++)
			{
				var go = new GameObject("Bubble" + i);
				// A 4 by 3 grid: i % 4 gives x from 0 to 3 and i / 4 gives y from 0 to 2. For
				// example, i = 6 sits at (2, 1).
				go.transform.position = new Vector3(i % 4, i / 4, 0);
				go.AddComponent<BubbleModelBehaviour>();
				new Bubble(go, BubbleType.Red);
			}
			var nearest = new List<Vector3>();
			GlobalState.EventService.AddEventHandler<ReactionEvent>(e =>
			{
				// Only the zero-delay reaction is kept, since that is the first one, around the
				// landing point.
				if (e.Reaction.Delay == 0) nearest.AddRange(e.Reaction.Bubbles.Select(bubble => bubble.gameObject.transform.position));
			});

			Object.Instantiate(GlobalState.AssetService.LoadAsset<GameObject>("PowerUps/TriplePowerUp"), new Vector3(2, 1, 0), Quaternion.identity);
			PlayerLoop.Run(2);

			// Landing at (2, 1), the first reaction holds exactly the bubble at that spot and no
			// neighbours.
			Assert.Equal(new[] { new Vector3(2, 1, 0) }, nearest);
		}

		[Fact]
		public void TheTrailSpawnerSpawnsItsTrailWhereItIs()
		{
			var spawner = Spawn("PowerUps/PowerUpButton").GetComponent<PowerUpTrailSpawner>();
			spawner.transform.position = new Vector3(3, 4, 0);

			spawner.SpawnPowerUpTrail();

			Assert.Equal(new Vector3(3, 4, 0), Object.FindObjectOfType<PowerUpTrailController>().transform.position);
		}

		[Fact]
		public void AlternateBubbleColumnsFlip()
		{
			var skeletons = new[] { 0f, 0.5f, 1f }.Select(x =>
			{
				var go = new GameObject("Bubble");
				go.transform.position = new Vector3(x, 0, 0);
				var skeleton = go.AddComponent<SkeletonAnimator>();
				go.AddComponent<FlipAlternateBubbles>();
				return skeleton;
			}).ToList();

			PlayerLoop.Run(2);

			// The bubbles at x 0 and 1 flip and the one at 0.5 does not, so columns alternate
			// every half unit.
			Assert.Equal(new[] { true, false, true }, skeletons.Select(s => s.Skeleton.FlipY));
		}
	}
}
