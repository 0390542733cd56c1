using System;
using System.Collections.Generic;
using Animation;
using Effects;
using GameTween;
using Model.Help;
using Spine.Unity;
using UnityCore.VFX;
using UnityEngine;
using Xunit;
using static Game.Tests.InLevelModifierTests;

namespace Game.Tests
{
	public class InLevelEffectTests : GameTest
	{
		public class PositionTween : BaseTween
		{
			public void Setup(Vector3 offset, float duration, AnimationCurve ease)
			{
				newVector = offset;
				fromDuration = toDuration = duration;
				easeFrom = easeTo = ease;
			}

			protected override TweenCreator GetTweenCreatorForMethod(TweenMethod method)
			{
				if (method == TweenMethod.PositionFrom)
				{
					return (duration, vector, relative) => Go.from(transform, duration, new GoTweenConfig().position(vector, relative));
				}
				return (duration, vector, relative) => Go.to(transform, duration, new GoTweenConfig().position(vector, relative));
			}
		}

		[Fact]
		public void ImpactShockwavePushesBubbleOutAndBack()
		{
			var bubble = new GameObject("Bubble");
			bubble.transform.position = new Vector3(1f, 0f, 0f);

			GlobalState.Instance.RunCoroutine(ImpactShockwaveEffect.Play(bubble, Vector3.zero));
			float furthest = 0f;
			for (int i = 0; i < 15; i++)
			{
				PlayerLoop.Step();
				furthest = Mathf.Max(furthest, bubble.transform.position.x);
				Assert.Equal(0f, bubble.transform.position.y);
			}

			// One bubble size in of a 2.0 radius: two thirds of the 0.1 push.
			Assert.Equal(1.0667f, furthest, 3);
			Assert.Equal(new Vector3(1f, 0f, 0f), bubble.transform.position);
		}

		[Fact]
		public void GravityWellPullsParticlesAndReportsThoseReachingIt()
		{
			var well = new GameObject("Well").AddComponent<GravityWellParticleMutator>();
			well.transform.position = new Vector3(1f, 0f, 0f);
			well.RotationalStrength = 0f;
			well.Strength = 3f;
			var reached = new List<Vector3>();
			well.OnParticleDeath = position => reached.Add(position);
			var emitter = new GameObject("Emitter");
			emitter.SetActive(false);
			var particles = emitter.AddComponent<ParticleSystem>();
			SerializedFields.Set(emitter.AddComponent<ParticleMutatorListener>(), "mutators", new List<ParticleMutator> { well });
			emitter.SetActive(true);
			particles.SetParticles(new[]
			{
				new ParticleSystem.Particle { position = new Vector3(-1f, 0f, 5f), remainingLifetime = 1f, startLifetime = 2f },
				new ParticleSystem.Particle { position = new Vector3(1f, 0f, 0f), remainingLifetime = 1f, startLifetime = 2f }
			}, 2);

			PlayerLoop.Step();

			var left = new ParticleSystem.Particle[2];
			Assert.Equal(1, particles.GetParticles(left));
			// Half its life left: twice the pull, towards the well on the XY plane.
			Assert.Equal(3f * 2f * Time.deltaTime, left[0].velocity.x, 4);
			Assert.Equal(0f, left[0].velocity.z);
			Assert.Equal(new[] { new Vector3(1f, 0f, 0f) }, reached);
		}

		[Fact]
		public void BaseTweenTweensToAndFromByItsCurves()
		{
			var tween = new GameObject("Panel").AddComponent<PositionTween>();
			var late = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 0f), new Keyframe(1f, 1f));
			tween.Setup(new Vector3(3f, 0f, 0f), 1f, late);
			int completed = 0;

			tween.TweenTo(t => completed++);
			PlayerLoop.Run(14);
			Assert.Equal(0f, tween.transform.position.x);
			PlayerLoop.Run(20);
			Assert.Equal(3f, tween.transform.position.x);
			Assert.Equal(1, completed);

			tween.TweenFrom();
			PlayerLoop.Run(2);
			Assert.Equal(6f, tween.transform.position.x);
			PlayerLoop.Run(35);
			Assert.Equal(3f, tween.transform.position.x);
		}

		[Fact]
		public void LockedWorldBubbleFliesOffAlongItsCurves()
		{
			var go = new GameObject("Locked");
			var skeleton = go.AddComponent<SkeletonGraphic>();
			var bubble = go.AddComponent<LockedWorldBubble>();
			SerializedFields.Set(bubble, "maxSpeed", 2f);
			PlayerLoop.Step();

			bubble.Freeze(true);
			Assert.True(skeleton.freeze);
			bubble.StartFlyOff(1f);
			Assert.Equal("bubble_clear", skeleton.AnimationState.GetCurrent(0).Animation.Name);
			PlayerLoop.Run(40);

			// Speed grows linearly to 2 over the second (about 1 unit); height follows the curve to about 1.
			Assert.InRange(go.transform.position.x, 0.9f, 1.1f);
			Assert.InRange(go.transform.position.y, 0.9f, 1f);
		}

		[Fact]
		public void BubblePreviewRendersPrefabToCachedSprite()
		{
			var preview = new BubblePreviewUtility(64, 2f);
			var prefab = GlobalState.AssetService.LoadAsset<GameObject>("Modifiers/LadyBug");

			Sprite sprite = preview.LookupSprite(prefab);

			Assert.Equal(64, sprite.texture.width);
			Assert.Equal(250f, sprite.pixelsPerUnit);
			Assert.Same(sprite, preview.LookupSprite(prefab));
			Assert.Null(preview.LookupSprite(new GameObject("Empty")));
			Assert.Null(GameObject.Find("LadyBug(Clone)"));
		}

		[Fact]
		public void ObstacleHelpIsLookedUpByBubbleType()
		{
			var help = GlobalState.AssetService.LoadAsset<ObstacleHelpFactory>("Help/ObstacleHelpFactory");
			Assert.Equal(BubbleType.Dice, help.GetDefinition(BubbleType.Dice).Type);
			Assert.Null(help.GetDefinition(BubbleType.Red));
		}
	}
}
