using System.Collections.Generic;
using Overlay;
using Reaction;
using UnityEngine;
using Xunit;
using static Game.Tests.InLevelModifierTests;

namespace Game.Tests
{
	public class InLevelBubbleTests : GameTest
	{
		private readonly List<PopReaction> reactions = new List<PopReaction>();

		public InLevelBubbleTests()
		{
			GlobalState.EventService.AddEventHandler<ReactionEvent>(e => reactions.Add(e.Reaction));
		}

		private static Bubble MakeBubble<T>(BubbleType type) where T : BubbleModelBehaviour
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<Collider2D>();
			go.AddComponent<T>();
			return new Bubble(go, type);
		}

		private static void Collide(Bubble bubble, Bubble other)
		{
			PlayerLoop.SendMessage(bubble.gameObject, "OnCollisionEnter2D", new Collision2D { collider = other.gameObject.GetComponent<Collider2D>() });
		}

		[Fact]
		public void LeafPopsOnTouchAfterIntroAndChangesLayerWhileInvincible()
		{
			Bubble leaf = MakeBubble<LeafObstacle>(BubbleType.Green);
			Bubble shot = MakeBubble<BubbleModelBehaviour>(BubbleType.Red);
			Bubble neighbor = MakeBubble<BubbleModelBehaviour>(BubbleType.Blue);
			leaf.Connect(neighbor);

			Collide(leaf, shot);
			Assert.Empty(reactions);

			GlobalState.EventService.Dispatch(new LevelIntroCompleteEvent());
			Collide(leaf, neighbor);
			Assert.Empty(reactions);
			leaf.gameObject.GetComponent<LeafObstacle>().OnTrigger2D(shot.gameObject.GetComponent<Collider2D>(), true);
			Assert.Equal(new[] { leaf }, Assert.Single(reactions).Bubbles);

			leaf.SubState = BubbleSubState.Invincible;
			Assert.Equal(10, leaf.gameObject.layer);
			Collide(leaf, shot);
			Assert.Single(reactions);
			leaf.SubState = BubbleSubState.None;
			Assert.Equal(25, leaf.gameObject.layer);
		}

		[Fact]
		public void LeafPerformanceManagerKeepsTheLayerOnRefresh()
		{
			var plain = new GameObject("Plain").AddComponent<BubblePerformanceManager>();
			var leaf = new GameObject("Leaf").AddComponent<LeafPerformanceManager>();
			leaf.gameObject.layer = 25;
			PlayerLoop.Step();

			GlobalState.EventService.Dispatch(new PerformanceRefreshEvent());

			Assert.Equal(10, plain.gameObject.layer);
			Assert.Equal(25, leaf.gameObject.layer);
		}

		[Fact]
		public void RopeCollisionPopsSelfAndOtherUnlessIgnoredOrInvincible()
		{
			Bubble roped = MakeBubble<PopOnRopeCollision>(BubbleType.Blue);
			SerializedFields.Set(roped.gameObject.GetComponent<PopOnRopeCollision>(), "ignoreList", new List<BubbleType> { BubbleType.Ladybug });
			Bubble other = MakeBubble<BubbleModelBehaviour>(BubbleType.Red);
			Bubble ladybug = MakeBubble<BubbleModelBehaviour>(BubbleType.Ladybug);

			roped.CollideWithRope(other);
			roped.CollideWithRope(ladybug);
			roped.SubState = BubbleSubState.Invincible;
			roped.CollideWithRope(other);

			Assert.Equal(new[] { roped, other }, reactions[0].Bubbles);
			Assert.Equal(new[] { roped }, reactions[1].Bubbles);
			Assert.Equal(new[] { roped }, reactions[2].Bubbles);

			var component = roped.gameObject.GetComponent<PopOnRopeCollision>();
			SerializedFields.Set(component, "popSelf", false);
			roped.CollideWithRope(other);
			Assert.Equal(3, reactions.Count);
		}

		[Fact]
		public void BubbleBreakerCullsWhatEntersIt()
		{
			var breaker = new GameObject("Breaker").AddComponent<BubbleBreaker>();
			Bubble bubble = MakeBubble<BubbleModelBehaviour>(BubbleType.Pink);
			Bubble neighbor = MakeBubble<BubbleModelBehaviour>(BubbleType.Pink);
			bubble.Connect(neighbor);
			var deaths = new List<BubbleDeathType>();
			bubble.OnDeath += (b, type) => deaths.Add(type);

			PlayerLoop.SendMessage(breaker.gameObject, "OnTriggerEnter2D", bubble.gameObject.GetComponent<Collider2D>());
			PlayerLoop.Step();

			Assert.Equal(new[] { BubbleDeathType.Cull }, deaths);
			Assert.True(bubble.IsDead);
			Assert.Empty(neighbor.Neighbors);
			Assert.True(bubble.gameObject == null);
		}

		[Fact]
		public void SetColorParameterGivesTheAnimatorTheBubbleColour()
		{
			Bubble bubble = MakeBubble<BubbleModelBehaviour>(BubbleType.Purple);
			var animator = bubble.gameObject.AddComponent<Animator>();
			animator.AddState("Idle", ScriptableObject.CreateInstance<SetColorParameter>());
			var empty = new GameObject("NoModel");
			empty.AddComponent<BubbleModelBehaviour>();
			var emptyAnimator = empty.AddComponent<Animator>();
			emptyAnimator.AddState("Idle", ScriptableObject.CreateInstance<SetColorParameter>());

			PlayerLoop.Run(2);

			Assert.Equal((int)BubbleColor.Purple, animator.GetInteger("Color"));
			Assert.Equal((int)BubbleColor.Red, emptyAnimator.GetInteger("Color"));
		}

		[Fact]
		public void JiggleActionJigglesNowAndThen()
		{
			var animator = new GameObject("Jiggly").AddComponent<Animator>();
			animator.AddState("Idle", ScriptableObject.CreateInstance<JiggleAction>());

			Assert.True(PlayerLoop.RunUntil(() => animator.IsTriggerSet("jiggle"), 20000));
		}

		[Fact]
		public void OverlayCullsItsBubbleOnceWhenItSettlesAsTheShooter()
		{
			Bubble bubble = MakeBubble<BubbleModelBehaviour>(BubbleType.Blue);
			new GameObject("Overlay").AddComponent<OverlayCullOnSettled>().transform.SetParent(bubble.gameObject.transform);
			var culled = new List<Bubble>();
			GlobalState.EventService.AddEventHandler<CullBubbleEvent>(e => culled.Add(e.Model));
			PlayerLoop.Step();

			GlobalState.EventService.Dispatch(new BubbleSettledEvent { shooter = new GameObject("Other") });
			Assert.Empty(culled);
			GlobalState.EventService.Dispatch(new BubbleSettledEvent { shooter = bubble.gameObject });
			GlobalState.EventService.Dispatch(new BubbleSettledEvent { shooter = bubble.gameObject });

			Assert.Equal(new[] { bubble }, culled);
		}
	}
}
