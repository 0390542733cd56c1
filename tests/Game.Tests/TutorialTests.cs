/*
 * Tests first-time-user tutorials from a fresh save: the reward factory and tutorial service
 * state, the pre-level popup in the tutorial, lightbox layout across screens and orientations, and
 * the help popup's outro. StartOn sets the screen and starts the game again. Dispose restores the
 * default 1080 by 1920 portrait, so screen changes made here do not carry into later tests. Spawn
 * instantiates a prefab and runs one frame so it is set up before the assertions.
 */
using FTUE;
using FTUE.Rewards;
using UI.Popup.Help.Animation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TutorialTests : SavedStateTest
	{
		public override void Dispose()
		{
			base.Dispose();
			Screen.orientation = Screen.deviceOrientation = ScreenOrientation.Portrait;
			Screen.width = 1080;
			Screen.height = 1920;
		}

		static void StartOn(int width, int height, ScreenOrientation orientation)
		{
			Screen.orientation = Screen.deviceOrientation = orientation;
			Screen.width = width;
			Screen.height = height;
			Assert.True(Host.Player.Start());
		}

		static GameObject Spawn(string path)
		{
			var go = Object.Instantiate(GlobalState.AssetService.LoadAsset<GameObject>(path));
			PlayerLoop.Step();
			return go;
		}

		static Vector4 Shader(string name)
		{
			// The lightbox writes its layout into this shared material asset, which is read back
			// here.
			return Resources.Load<Material>("Tutorials/LightboxMaterial").GetVector(name);
		}

		static float FirstX(GameObject lightbox)
		{
			return lightbox.GetComponent<Lightbox>().Polygons[0].points[0].x;
		}

		[Fact]
		public void TutorialRewardsGiveBoostersTheConfigNamesMapTutorialsAndEventsReachTheService()
		{
			var factory = new TutorialRewardFactory();
			Assert.IsType<BoosterTutorialReward>(factory.Create("fireworks"));
			Assert.IsType<NullReward>(factory.Create("coins"));
			// A fresh save has no fireworks, so applying 2 leaves exactly 2.
			factory.Create("fireworks").Apply(2);
			Assert.Equal(2L, GlobalState.User.purchasables.boosters.fireworks);

			var tutorials = GlobalState.TutorialService;
			// Level 4 has no map tutorial, while level 6 has one that is triggered from the map.
			Assert.Null(tutorials.ExistsTutorialInMap(4));
			TutorialConfig.TutorialData boosters = tutorials.ExistsTutorialInMap(6);
			Assert.Equal(TutorialTrigger.Map, boosters.trigger);
			tutorials.ActiveID = boosters.id;
			// Setting ActiveID alone moves TutorialStep to 3 for this tutorial.
			Assert.Equal(3, tutorials.TutorialStep);
			GlobalState.EventService.Dispatch(new TutorialActiveEvent(true));
			Assert.True(tutorials.TutorialActive);
		}

		[Fact]
		public void ThePreLevelPopupInTheTutorialHidesItsLeaderboardAndCloseButton()
		{
			EnterLevelHelper.GoToMaxLevel();
			Spawn("Tutorials/PreLevelTutorial");

			Transform popup = GlobalState.PopupService.Current.transform;
			Assert.False(popup.Find("LeaderboardAnchor/LeaderboardBottom(Clone)").gameObject.activeSelf);
			Assert.False(popup.Find("PopupContainer/CloseButtonAnchor").gameObject.activeSelf);
		}

		[Fact]
		public void TheLightboxAndObstacleOutroFollowTheDeviceAndOrientation()
		{
			GameObject lightbox = Spawn("Tutorials/Lightbox");
			// At the default 1080 by 1920 portrait, the focus is (1, 2), the top-left is (-300,
			// 500) and the first polygon point has x -1.
			Assert.Equal(new Vector4(1, 2, 0, 0), Shader("_FocusPos"));
			Assert.Equal(new Vector4(-300, 500, 0, 0), Shader("_TopLeftPoint"));
			Assert.Equal(-1f, FirstX(lightbox));

			// Landscape 2048 by 1536 moves the top-left to (-700, 250) and the first x to -2.
			StartOn(2048, 1536, ScreenOrientation.LandscapeLeft);
			lightbox = Spawn("Tutorials/Lightbox");
			Assert.Equal(new Vector4(-700, 250, 0, 0), Shader("_TopLeftPoint"));
			Assert.Equal(-2f, FirstX(lightbox));
			Animator outro = Spawn("Tutorials/ObstaclesOutro").GetComponent<Animator>();
			outro.GetComponent<FTUEObstaclesButtonListener>().PlayOutro();
			// In landscape the outro fires ToOutro with the landscape flag set.
			Assert.True(outro.IsTriggerSet("ToOutro") && outro.GetBool("landscape"));

			Screen.deviceOrientation = ScreenOrientation.Portrait;
			// Rotating back re-lays out the existing, landscape-started lightbox after one frame
			// and restores the portrait values.
			PlayerLoop.Step();
			Assert.Equal(new Vector4(-300, 500, 0, 0), Shader("_TopLeftPoint"));
			Assert.Equal(-1f, FirstX(lightbox));

			// A taller 1125 by 2436 portrait, checked through the bottom-right point and the first
			// point's y.
			StartOn(1125, 2436, ScreenOrientation.Portrait);
			lightbox = Spawn("Tutorials/Lightbox");
			Assert.Equal(new Vector4(300, -350, 0, 0), Shader("_BottomRightPoint"));
			Assert.Equal(2f, lightbox.GetComponent<Lightbox>().Polygons[0].points[0].y);
		}

		[Fact]
		public void TheHelpPopupsOutroFinishingPlaysThePauseButtonHint()
		{
			GameObject pauseButton = Spawn("Tutorials/PauseButton");
			GameObject help = Spawn("Tutorials/HelpPopup");

			help.GetComponent<FTUEPopupOutroFinished>().OnAnimationFinished();

			Assert.True(pauseButton.GetComponent<Animator>().IsTriggerSet("PauseButton_anim"));
		}
	}
}
