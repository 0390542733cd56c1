/*
 * Exercises small scene helper components by building GameObjects in code, writing their private
 * serialized fields through SerializedFields.Set, then activating the object and advancing frames
 * with PlayerLoop.Step so their activation and update callbacks have run before the assertions.
 * Most objects are created inactive through Inactive, so fields can be set before any callback
 * sees them. NamedSprite gives each sprite a name, because the assertions compare sprites only by
 * name.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class SceneHelperTests : GameTest
	{
		/// <summary>
		/// Builds a 1x1 sprite over a fresh 1x1 texture and names it, since the tests tell sprites
		/// apart only by that name.
		/// </summary>
		static Sprite NamedSprite(string name)
		{
			var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero, 100f);
			sprite.name = name;
			return sprite;
		}

		/// <summary>
		/// The object is deactivated before any component is added, so components added afterwards
		/// run no activation callbacks until SetActive(true); a null parent leaves it at the scene
		/// root.
		/// </summary>
		static GameObject Inactive(string name, Transform parent = null)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			go.transform.SetParent(parent);
			return go;
		}

		[Fact]
		public void BestFitShrinksTheFontUntilTheTextFits()
		{
			// With horizontal overflow on and a 110x40 rect, the 40-point text must shrink to 20.
			var label = Inactive("Label");
			label.AddComponent<RectTransform>().sizeDelta = new Vector2(110, 40);
			var text = label.AddComponent<Text>();
			text.fontSize = 40;
			text.text = "Hello world";
			text.horizontalOverflow = HorizontalWrapMode.Overflow;
			label.AddComponent<BestFit>();
			label.SetActive(true);

			// No frame step comes between SetActive and this assertion, so the fit has to happen
			// during activation itself.
			Assert.Equal(20, text.fontSize);

			// Shorter text lets the size grow back to the starting 40 after one frame, so the
			// starting size acts as the ceiling.
			text.text = "Hi";
			PlayerLoop.Step();

			Assert.Equal(40, text.fontSize);

			// Disabled, it no longer refits.
			label.SetActive(false);
			text.text = "Hello world";
			PlayerLoop.Step();
			Assert.Equal(40, text.fontSize);
		}

		[Fact]
		public void BestFitLeavesWrappedOverflowingText()
		{
			// A 10x10 rect cannot hold this text at any size, yet with vertical overflow allowed
			// the font stays at 40, unlike the horizontal-overflow case above.
			var label = Inactive("Label");
			label.AddComponent<RectTransform>().sizeDelta = new Vector2(10, 10);
			var text = label.AddComponent<Text>();
			text.fontSize = 40;
			text.text = "Hello world";
			text.verticalOverflow = VerticalWrapMode.Overflow;
			label.AddComponent<BestFit>();
			label.SetActive(true);

			Assert.Equal(40, text.fontSize);
		}

		[Fact]
		public void CopySpriteCopiesTheNamedSiblingSprite()
		{
			var parent = new GameObject("Bubble");
			// Both source renderers sit under the same parent, and the copier is parented there
			// too, so it looks among its own siblings.
			var red = new GameObject("Red").AddComponent<SpriteRenderer>();
			red.sprite = NamedSprite("bubble_red_01");
			red.transform.SetParent(parent.transform);
			var blue = new GameObject("Blue").AddComponent<SpriteRenderer>();
			blue.sprite = NamedSprite("bubble_blue_01");
			blue.transform.SetParent(parent.transform);
			var target = new GameObject("Target").AddComponent<SpriteRenderer>();
			var copier = Inactive("Copier", parent.transform);
			var copy = copier.AddComponent<CopySprite>();
			// 'red' matches neither the object name 'Red' exactly nor the whole sprite name, yet
			// the red sprite is expected, so the lookup is not an exact string comparison.
			SerializedFields.Set(copy, "spriteName", "red");
			SerializedFields.Set(copy, "targetRenderers", new[] { target });
			copier.SetActive(true);
			PlayerLoop.Step();

			Assert.Equal("bubble_red_01", target.sprite.name);
		}

		[Fact]
		public void SwapChildSpritesCyclesEverySpriteBelowIt()
		{
			// Parent and child share one three-sprite list; only the parent carries the
			// SwapChildSprites driver.
			var sprites = new List<Sprite> { NamedSprite("a"), NamedSprite("b"), NamedSprite("c") };
			var parent = Inactive("Parent");
			parent.AddComponent<SpriteRenderer>();
			SerializedFields.Set(parent.AddComponent<SwapActiveSprite>(), "sprites", sprites);
			var child = new GameObject("Child");
			child.transform.SetParent(parent.transform);
			var childRenderer = child.AddComponent<SpriteRenderer>();
			SerializedFields.Set(child.AddComponent<SwapActiveSprite>(), "sprites", sprites);
			var swapper = parent.AddComponent<SwapChildSprites>();
			parent.SetActive(true);
			PlayerLoop.Step();

			var names = new List<string>();
			// The expected bb, cc, aa (child name then parent name) shows both renderers start on
			// a, advance together on each Swap and wrap from c back to a.
			for (int i = 0; i < 3; i++)
			{
				swapper.Swap();
				names.Add(childRenderer.sprite.name + parent.GetComponent<SpriteRenderer>().sprite.name);
			}

			Assert.Equal(new[] { "bb", "cc", "aa" }, names);
		}

		[Fact]
		public void SortOrderSetterSetsTheMeshRendererSorting()
		{
			var go = Inactive("Mesh");
			var meshRenderer = go.AddComponent<MeshRenderer>();
			var setter = go.AddComponent<SortOrderSetter>();
			// The capitalised names must match the component's field names exactly, because the
			// setter finds the fields by these strings.
			SerializedFields.Set(setter, "SortingOrder", 7);
			SerializedFields.Set(setter, "SortingLayerName", "Effects");
			go.SetActive(true);
			PlayerLoop.Step();

			Assert.Equal("Effects", meshRenderer.sortingLayerName);
			Assert.Equal(7, meshRenderer.sortingOrder);
		}

		[Fact]
		public void ActivateChildrenAnimationEventTurnsOnTheIndexedChild()
		{
			var first = Inactive("First");
			var second = Inactive("Second");
			// The two targets are not children of the activator; only the serialized list decides
			// what each index means.
			var activator = new GameObject("Animated").AddComponent<ActivateChildrenAnimationEvent>();
			SerializedFields.Set(activator, "children", new List<GameObject> { first, second });

			// The index is zero-based: 1 turns on the second entry and leaves the first inactive.
			activator.ActivateChild(1);

			Assert.False(first.activeSelf);
			Assert.True(second.activeSelf);
		}

		[Fact]
		public void TriggersFireTheirEventsOnMatchingEnterAndExit()
		{
			// Two components answer the same trigger messages: DoActionsOnTrigger filters by tag,
			// while TriggerDispatcher2D reports every collider with an entering flag.
			var zone = Inactive("Zone");
			zone.AddComponent<Collider2D>();
			var fired = new List<string>();
			var onEnter = new UnityEvent();
			onEnter.AddListener(() => fired.Add("enter"));
			var onExit = new UnityEvent();
			onExit.AddListener(() => fired.Add("exit"));
			// One setting fires on enter and the other on exit, both only for colliders tagged
			// Bubble.
			SerializedFields.Set(zone.AddComponent<DoActionsOnTrigger>(), "triggerSettings", new[]
			{
				new DoActionsOnTrigger.TriggerInfo { triggerOnEnter = true, tag = "Bubble", actions = onEnter },
				new DoActionsOnTrigger.TriggerInfo { triggerOnEnter = false, tag = "Bubble", actions = onExit },
			});
			var dispatched = new TriggerDispatcher2D.TriggerReceiverEvent2D();
			dispatched.AddListener((collider, entering) => fired.Add(collider.name + entering));
			SerializedFields.Set(zone.AddComponent<TriggerDispatcher2D>(), "onTrigger2DEvent", dispatched);
			zone.SetActive(true);
			var bubble = new GameObject("Bubble").AddComponent<Collider2D>();
			bubble.gameObject.tag = "Bubble";
			var rope = new GameObject("Rope").AddComponent<Collider2D>();

			// Rope is untagged, so only the dispatcher logs it; for Bubble the tag action is
			// logged before the dispatcher's entry, which matches the order the two components
			// were added.
			PlayerLoop.SendMessage(zone, "OnTriggerEnter2D", rope);
			PlayerLoop.SendMessage(zone, "OnTriggerEnter2D", bubble);
			PlayerLoop.SendMessage(zone, "OnTriggerExit2D", bubble);

			Assert.Equal(new[] { "RopeTrue", "enter", "BubbleTrue", "exit", "BubbleFalse" }, fired);
		}

		[Fact]
		public void TimeScaleChangerTogglesNormalAndDoubleSpeed()
		{
			// Toggling switches between 1 and 2, and a speed that is neither (here 0.5) toggles to
			// 1, not to 2.
			var changer = new GameObject("Speed").AddComponent<TimeScaleChanger>();

			changer.ToggleTimeScale();
			Assert.Equal(2f, Time.timeScale);
			changer.ToggleTimeScale();
			Assert.Equal(1f, Time.timeScale);
			changer.ChangeTimeScale(0.5f);
			changer.ToggleTimeScale();
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void ClickToDestroyDestroysItsTargetOnClick()
		{
			var target = new GameObject("Target");
			var button = Inactive("Close");
			var click = button.AddComponent<Button>();
			SerializedFields.Set(button.AddComponent<ClickToDestroy>(), "target", target);
			button.SetActive(true);
			PlayerLoop.Step();

			// The frame step lets the deferred Destroy finish, so the second click finds its
			// target already gone and must not throw; == null uses Unity's check for destroyed
			// objects.
			click.onClick.Invoke();
			PlayerLoop.Step();
			click.onClick.Invoke();

			Assert.True(target == null);
		}

		[Fact]
		public void PlatformAndDebugHelpersRemoveOrHideTheirObjects()
		{
			// Only the Android variant survives and the debug-only objects are removed or hidden,
			// so the test environment counts as a non-debug Android build.
			var notDebug = new GameObject("NotDebug");
			notDebug.AddComponent<DestroyIfNotDebug>();
			var notIOS = new GameObject("NotIOS");
			notIOS.AddComponent<DestroyIfNotIOS>();
			var notAndroid = new GameObject("NotAndroid");
			notAndroid.AddComponent<DestroyIfNotAndroid>();
			var hidden = new GameObject("Hidden");
			hidden.AddComponent<HideIfNotDebug>();
			var fps = new GameObject("FPS");
			fps.AddComponent<FPSDisplay>();
			PlayerLoop.Step();

			Assert.True(notDebug == null);
			Assert.True(notIOS == null);
			Assert.True(notAndroid != null);
			Assert.False(hidden.activeSelf);
			Assert.True(fps == null);
		}
	}
}
