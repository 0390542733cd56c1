using System.Collections.Generic;
using System.Linq;
using Event.Timed;
using PowerUps;
using Reaction;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PowerUpTests : GameTest
	{
		static BubbleExplode.PrecursorDefinition Precursor(BubbleDeathType deathType)
		{
			var precursor = new BubbleExplode.PrecursorDefinition();
			SerializedFields.Set(precursor, "deathEffectType", deathType);
			return precursor;
		}

		[Fact]
		public void TheTriplePowerUpPopsEachScannedRingWithAGrowingDelay()
		{
			var deaths = new List<(float time, BubbleDeathType type)>();
			for (int ring = 1; ring <= 8; ring++)
			{
				var go = new GameObject("Bubble" + ring);
				go.transform.position = new Vector3(ring * 0.5f, 0, 0);
				go.AddComponent<BubbleModelBehaviour>();
				new Bubble(go, BubbleType.Red).OnDeath += (bubble, type) => deaths.Add((Time.time, type));
			}
			var far = new GameObject("FarAway");
			far.transform.position = new Vector3(9, 0, 0);
			far.AddComponent<BubbleModelBehaviour>();
			new Bubble(far, BubbleType.Blue);
			var reactions = new List<(bool paused, float delay, int count)>();
			GlobalState.EventService.AddEventHandler<ReactionEvent>(e => reactions.Add((e.Reaction.Paused, e.Reaction.Delay, e.Reaction.Bubbles.Count)));

			var power = new GameObject("Triple");
			power.SetActive(false);
			var trigger = power.AddComponent<TriplePowerUpTrigger>();
			SerializedFields.Set(trigger, "radius", 4f);
			SerializedFields.Set(trigger, "scanGroupingDelay", 0.5f);
			SerializedFields.Set(trigger, "precursorDefinitions", new[] { Precursor(BubbleDeathType.Pop), Precursor(BubbleDeathType.Cull) });
			power.SetActive(true);
			PlayerLoop.Run(150);

			Assert.Equal(Enumerable.Range(0, 8).Select(i => (true, i * 0.5f, 1)), reactions);
			Assert.All(deaths.Skip(1).Zip(deaths), pair => Assert.InRange(pair.First.time - pair.Second.time, 0.45f, 0.55f));
			Assert.Equal(Enumerable.Repeat(BubbleDeathType.Pop, 7).Append(BubbleDeathType.Cull), deaths.Select(death => death.type));
			Assert.True(far != null);
		}

		[Fact]
		public void TheTrailSpawnerSpawnsItsTrailWhereItIs()
		{
			var trail = new GameObject("Trail").AddComponent<PowerUpTrailController>();
			var spawner = new GameObject("Spawner").AddComponent<PowerUpTrailSpawner>();
			SerializedFields.Set(spawner, "trailPrefab", trail);
			spawner.transform.position = new Vector3(3, 4, 0);

			spawner.SpawnPowerUpTrail();

			Assert.Contains(Object.FindObjectsOfType<PowerUpTrailController>(), t => t.name == "Trail(Clone)" && t.transform.position == new Vector3(3, 4, 0));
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

			Assert.Equal(new[] { true, false, true }, skeletons.Select(s => s.Skeleton.FlipY));
		}
	}
}
