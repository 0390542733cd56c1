/*
 * Tests tablet rotation on a started player. It checks which screens count as tablets, how
 * autorotation is unlocked or kept locked, and which turns are sent as DeviceRotationEvent. It
 * also checks how the layout components swap assets, move, rotate, scale, resize and re-lay out on
 * a turn. StartOn sets the static Screen and SystemInfo values before Host.Player.Start, and Turn
 * sets the device orientation and steps one frame so the listener sees it. Components are added to
 * inactive GameObjects so their serialized fields are set before they first run. Dispose puts the
 * shared statics back for later tests.
 */
using System.Collections.Generic;
using DeviceOrientation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Tablet rotation and the device layouts: the game restarts on a device held as the test says.
	/// </summary>
	public class RotationTests : GameTest
	{
		/// <summary>
		/// Counts Resize calls instead of resizing, so a test can see how often the orientation
		/// resizer fires.
		/// </summary>
		public class CountingResizer : OrientationChangeResizer
		{
			public int resizes;

			protected override void Resize()
			{
				resizes++;
			}
		}

		static void StartOn(int width, int height, ScreenOrientation orientation, string deviceModel = "Stand-in device")
		{
			Screen.orientation = orientation;
			Screen.deviceOrientation = orientation;
			Screen.width = width;
			Screen.height = height;
			SystemInfo.deviceModel = deviceModel;
			// The values above are read while the player starts, so they must be set first, and
			// Start must succeed.
			Assert.True(Host.Player.Start());
		}

		static void Turn(ScreenOrientation orientation)
		{
			Screen.deviceOrientation = orientation;
			PlayerLoop.Step();
		}

		static DeviceRotationListener Listener
		{
			get { return GlobalState.Instance.GetComponent<DeviceRotationListener>(); }
		}

		static List<ScreenOrientation> RecordRotations()
		{
			var rotations = new List<ScreenOrientation>();
			GlobalState.EventService.AddEventHandler<DeviceRotationEvent>(e => rotations.Add(e.orientation));
			return rotations;
		}

		/// <summary>
		/// Screen and SystemInfo are static, so values one test leaves would leak into the next;
		/// base cleanup runs first.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = true;
			Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = true;
			Screen.orientation = ScreenOrientation.Portrait;
			Screen.deviceOrientation = ScreenOrientation.Portrait;
			Screen.width = 1080;
			Screen.height = 1920;
			SystemInfo.deviceModel = "Stand-in device";
		}

		[Fact]
		public void TabletUnlocksAutoRotationAndDispatchesOrientationChanges()
		{
			// Landscape autorotation starts off so the test can see a tablet turn it on.
			Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = false;
			// 1536 / 2048 = 0.75, above 0.7, so this is a tablet.
			StartOn(1536, 2048, ScreenOrientation.Portrait);

			Assert.True(DeviceRotationListener.runningOnTablet);
			Assert.True(Screen.autorotateToLandscapeLeft && Screen.autorotateToLandscapeRight);
			List<ScreenOrientation> rotations = RecordRotations();

			Turn(ScreenOrientation.LandscapeRight);
			Turn(ScreenOrientation.LandscapeLeft);
			Turn(ScreenOrientation.PortraitUpsideDown);

			// Three turns give two events. LandscapeRight is reported as LandscapeLeft, so the
			// next LandscapeLeft is no change and sends nothing. PortraitUpsideDown is reported as
			// Portrait.
			Assert.Equal(new[] { ScreenOrientation.LandscapeLeft, ScreenOrientation.Portrait }, rotations);
			Assert.Equal(ScreenOrientation.Portrait, Listener.screenOrientation);
		}

		[Fact]
		public void TabletLayoutsFollowTheTurn()
		{
			StartOn(1536, 2048, ScreenOrientation.Portrait);
			var scene = new GameObject("Scene");
			// Kept inactive until every serialized field below is set.
			scene.SetActive(false);

			var handler = scene.AddComponent<DeviceRotationAssetHandler>();
			// LogViewer and PerfDisplay only serve as components the handler enables or disables.
			var portraitAsset = scene.AddComponent<LogViewer>();
			var landscapeAsset = scene.AddComponent<PerfDisplay>();
			SerializedFields.Set(handler, "portraitModeAssets", new MonoBehaviour[] { portraitAsset });
			SerializedFields.Set(handler, "landscapeModeAssets", new MonoBehaviour[] { landscapeAsset });
			handler.auxPortraitModeAssets = new List<MonoBehaviour>();
			handler.auxLandscapeModeAssets = new List<MonoBehaviour>();

			var moved = new GameObject("Moved");
			moved.transform.SetParent(scene.transform);
			var position = moved.AddComponent<PositionRelocator>();
			SerializedFields.Set(position, "portraitPosition", new Vector3(0, 1, 0));
			SerializedFields.Set(position, "landscapePosition", new Vector3(2, 0, 0));
			var rotation = moved.AddComponent<RotationRelocator>();
			SerializedFields.Set(rotation, "landscapeRotation", new Vector3(0, 0, 90));
			var scale = moved.AddComponent<ScaleRelocator>();
			SerializedFields.Set(scale, "portraitScale", Vector3.one);
			SerializedFields.Set(scale, "landscapeScale", new Vector3(0.5f, 0.5f, 1));
			var resizer = moved.AddComponent<CountingResizer>();

			var content = new GameObject("Content").AddComponent<RectTransform>();
			content.SetParent(scene.transform);
			content.gameObject.AddComponent<VerticalLayoutGroup>();
			var scroll = scene.AddComponent<ScrollRect>();
			var liveEvent = scene.AddComponent<LiveEventOrientationHandler>();
			SerializedFields.Set(liveEvent, "content", content);
			SerializedFields.Set(liveEvent, "horizontalLayoutGroupSpacing", 12f);
			SerializedFields.Set(liveEvent, "verticalContentPosition", new Vector2(0, 50));
			SerializedFields.Set(liveEvent, "horizontalContentPosition", new Vector2(50, 0));

			scene.SetActive(true);
			PlayerLoop.Step();

			Assert.True(portraitAsset.enabled);
			Assert.False(landscapeAsset.enabled);
			Assert.Equal(new Vector3(0, 1, 0), moved.transform.localPosition);
			Assert.Equal(new Vector2(0, 50), content.anchoredPosition);
			Assert.True(scroll.vertical);
			// On start in portrait, the portrait asset is on, the portrait positions apply,
			// scrolling is vertical, and Resize has run once.
			Assert.Equal(1, resizer.resizes);

			Turn(ScreenOrientation.LandscapeLeft);
			PlayerLoop.Step();

			Assert.False(portraitAsset.enabled);
			Assert.True(landscapeAsset.enabled);
			Assert.Equal(new Vector3(2, 0, 0), moved.transform.localPosition);
			// Compared to three decimals because the angle comes back through a quaternion.
			Assert.Equal(90f, moved.transform.localRotation.eulerAngles.z, 3);
			Assert.Equal(new Vector3(0.5f, 0.5f, 1), moved.transform.localScale);
			Assert.Equal(2, resizer.resizes);
			Assert.Equal(new Vector2(50, 0), content.anchoredPosition);
			Assert.False(scroll.vertical);
			Assert.Null(content.GetComponent<VerticalLayoutGroup>());
			// The vertical layout group is replaced by a horizontal one with the configured
			// spacing of 12.
			Assert.Equal(12f, content.GetComponent<HorizontalLayoutGroup>().spacing);
		}

		[Fact]
		public void RelocalizableMovesToTheParentOfTheDispatchedOrientation()
		{
			StartOn(1536, 2048, ScreenOrientation.Portrait);
			var portraitParent = new GameObject("PortraitParent").AddComponent<RectTransform>();
			var landscapeParent = new GameObject("LandscapeParent").AddComponent<RectTransform>();
			var badge = new GameObject("Badge");
			badge.SetActive(false);
			badge.AddComponent<RectTransform>().SetParent(portraitParent);
			var relocalizable = badge.AddComponent<RelocalizableAfterRotation>();
			SerializedFields.Set(relocalizable, "landscapeParent", landscapeParent);
			SerializedFields.Set(relocalizable, "landscapePosition", new Vector2(7, 8));
			badge.SetActive(true);
			// Nothing in the game calls Relocate: whoever lays out the screen hands it the orientation.
			GlobalState.EventService.AddEventHandler<DeviceRotationEvent>(e => relocalizable.Relocate(e.orientation));

			Turn(ScreenOrientation.LandscapeLeft);

			Assert.Same(landscapeParent, badge.transform.parent);
			// The badge is reparented and given landscapePosition as its anchored position.
			Assert.Equal(new Vector2(7, 8), ((RectTransform)badge.transform).anchoredPosition);
		}

		[Fact]
		public void PhoneStaysLockedAndUsesPortraitLayout()
		{
			Screen.autorotateToLandscapeLeft = false;
			// 1080 / 1920 = 0.5625, below 0.7, so this is a phone.
			StartOn(1080, 1920, ScreenOrientation.Portrait);
			var moved = new GameObject("Moved");
			moved.SetActive(false);
			moved.transform.localScale = new Vector3(3, 3, 3);
			var position = moved.AddComponent<PositionRelocator>();
			SerializedFields.Set(position, "portraitPosition", new Vector3(0, 1, 0));
			SerializedFields.Set(position, "landscapePosition", new Vector3(2, 0, 0));
			var scale = moved.AddComponent<ScaleRelocator>();
			SerializedFields.Set(scale, "landscapeScale", new Vector3(0.5f, 0.5f, 1));
			moved.SetActive(true);
			List<ScreenOrientation> rotations = RecordRotations();

			Turn(ScreenOrientation.LandscapeLeft);
			PlayerLoop.Step();

			Assert.False(DeviceRotationListener.runningOnTablet);
			Assert.False(Screen.autorotateToLandscapeLeft);
			Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
			Assert.Empty(rotations);
			Assert.Equal(new Vector3(0, 1, 0), moved.transform.localPosition);
			// The phone keeps the portrait position and leaves the scale of 3 set before
			// activation untouched.
			Assert.Equal(new Vector3(3, 3, 3), moved.transform.localScale);
		}

		/// <summary>
		/// The ratio is the short side over the long side, so 2048x1536 in landscape counts like
		/// 1536x2048. 1400 / 2000 is exactly 0.7, which is not above it. The last row has a tablet
		/// ratio but is ruled out by its model name.
		/// </summary>
		[Theory]
		[InlineData(1536, 2048, ScreenOrientation.Portrait, "Stand-in device", true)]
		[InlineData(2048, 1536, ScreenOrientation.LandscapeRight, "Stand-in device", true)]
		[InlineData(1400, 2000, ScreenOrientation.Portrait, "Stand-in device", false)]
		[InlineData(2000, 1400, ScreenOrientation.LandscapeLeft, "Stand-in device", false)]
		[InlineData(1536, 2048, ScreenOrientation.Portrait, "Google Pixel 2 XL", false)]
		public void TabletNeedsShortToLongSideAboveSevenTenthsAndNoPixel(int width, int height, ScreenOrientation orientation, string model, bool tablet)
		{
			StartOn(width, height, orientation, model);

			Assert.Equal(tablet, DeviceRotationListener.runningOnTablet);
			// Any landscape start is stored as LandscapeLeft, for tablets and phones alike.
			Assert.Equal(orientation == ScreenOrientation.Portrait ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft, Listener.screenOrientation);
			// OnLandscapeMode is true only for a tablet that is wider than tall.
			Assert.Equal(tablet && width > height, DeviceRotationAssetHandler.OnLandscapeMode());
		}

		[Fact]
		public void TabletStartedInLandscapeSendsNothingUntilTurned()
		{
			StartOn(2048, 1536, ScreenOrientation.LandscapeLeft);
			List<ScreenOrientation> rotations = RecordRotations();
			PlayerLoop.Run(2);

			// Starting in landscape is not a turn, so no event is sent until the device turns.
			Assert.Empty(rotations);
			Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

			Turn(ScreenOrientation.Portrait);

			Assert.Equal(new[] { ScreenOrientation.Portrait }, rotations);
		}

		[Fact]
		public void DisabledRotationLocksTheLastOrientationUntilEnabledAgain()
		{
			StartOn(1536, 2048, ScreenOrientation.Portrait);
			Turn(ScreenOrientation.LandscapeLeft);
			List<ScreenOrientation> rotations = RecordRotations();

			Listener.SetRotationActive(false);
			Turn(ScreenOrientation.Portrait);

			// Disabling rotation locks the current LandscapeLeft and turns portrait autorotation
			// off, so the turn to portrait is held back.
			Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
			Assert.False(Screen.autorotateToPortrait);
			Assert.Empty(rotations);

			Listener.SetRotationActive(true);

			// Enabling rotation again sends the held orientation at once, without a frame step.
			Assert.Equal(new[] { ScreenOrientation.Portrait }, rotations);
		}

		[Fact]
		public void PixelLayoutsApplyOnThePixelAndRemoveThemselvesElsewhere()
		{
			// 1440 / 2880 = 0.5 is a phone, and its model name is one on which the GPXL components
			// apply.
			StartOn(1440, 2880, ScreenOrientation.Portrait, "Google Pixel 2 XL");
			var camera = new GameObject("Camera").AddComponent<Camera>();
			camera.gameObject.AddComponent<GPXLCameraScaler>();
			var ui = new GameObject("UI");
			ui.SetActive(false);
			ui.AddComponent<RectTransform>();
			var uiModifier = ui.AddComponent<GPXLTransformModifier>();
			SerializedFields.Set(uiModifier, "uiPosition", new Vector2(4, 5));
			SerializedFields.Set(uiModifier, "scale", new Vector3(2, 2, 1));
			var world = new GameObject("World");
			world.SetActive(false);
			var worldModifier = world.AddComponent<GPXLTransformModifier>();
			SerializedFields.Set(worldModifier, "localSpacePosition", new Vector3(1, 2, 3));
			ui.SetActive(true);
			world.SetActive(true);
			PlayerLoop.Step();

			Assert.Equal(3f, camera.orthographicSize);
			// The UI object has a RectTransform and gets uiPosition as its anchored position along
			// with the scale. The world object gets localSpacePosition.
			Assert.Equal(new Vector2(4, 5), ((RectTransform)ui.transform).anchoredPosition);
			Assert.Equal(new Vector3(2, 2, 1), ui.transform.localScale);
			Assert.Equal(new Vector3(1, 2, 3), world.transform.localPosition);

			SystemInfo.deviceModel = "Stand-in device";
			var otherCamera = new GameObject("OtherCamera").AddComponent<Camera>();
			otherCamera.gameObject.AddComponent<GPXLCameraScaler>();
			var other = new GameObject("Other").AddComponent<GPXLTransformModifier>().gameObject;
			PlayerLoop.Step();

			// On another model, both GPXL components remove themselves, and the camera and
			// transform keep their defaults of size 5 and the origin.
			Assert.Equal(5f, otherCamera.orthographicSize);
			Assert.Null(otherCamera.GetComponent<GPXLCameraScaler>());
			Assert.Null(other.GetComponent<GPXLTransformModifier>());
			Assert.Equal(Vector3.zero, other.transform.localPosition);
		}

		[Fact]
		public void PositionRelocatorKeepsTheScenePositionOnIPhoneX()
		{
			StartOn(1125, 2436, ScreenOrientation.Portrait);
			var moved = new GameObject("Moved");
			moved.SetActive(false);
			moved.transform.localPosition = new Vector3(9, 9, 0);
			SerializedFields.Set(moved.AddComponent<PositionRelocator>(), "portraitPosition", new Vector3(0, 1, 0));
			moved.SetActive(true);
			PlayerLoop.Step();

			Assert.True(iPhoneXAssetHandler.runningOnIphoneX);
			// This 1125x2436 screen is taken as the model iPhoneXAssetHandler checks for, and the
			// relocator keeps the position the scene gave.
			Assert.Equal(new Vector3(9, 9, 0), moved.transform.localPosition);
		}
	}
}
