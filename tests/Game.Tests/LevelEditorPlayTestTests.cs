/*
 * Tests the path from the level editor into a play-test of the Level scene and back. The
 * constructor registers how the Level scene is built, loads the editor scene and runs two frames,
 * so the editor's objects exist before each test begins.
 */
using System.Collections.Generic;
using System.Linq;
using LevelEditor;
using Model;
using Snoopy.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class LevelEditorPlayTestTests : SavedStateTest
	{
		public LevelEditorPlayTestTests()
		{
			// Lets TransitionToScene load "Scenes/Level" in these tests as a GameObject carrying a
			// Level component.
			SceneManager.RegisterSceneBuilder("Scenes/Level", () => new GameObject("Level").AddComponent<Level>());
			GlobalState.SceneService.TransitionToScene(Host.LevelEditorScenes.EDITOR_SCENE, true);
			PlayerLoop.Run(2);
		}

		[Fact]
		public void EditedPuzzleCopiesTheBubblesItIsGiven()
		{
			MutablePuzzleData puzzle = Object.FindObjectOfType<LevelManipulator>().Puzzle;
			var source = new List<BubbleData> { new BubbleData() };
			// The setter copies the list: adding to source afterwards still leaves the puzzle with
			// one bubble.
			puzzle.Bubbles = source;
			source.Add(new BubbleData());
			Assert.Single(puzzle.Bubbles);
		}

		[Fact]
		public void PlayTestShowsRowNumbersReloadsTheLevelAndReturnsToTheEditor()
		{
			// Found while the editor is loaded; the same object is used after the transition to
			// reload and to return.
			var returner = Object.FindObjectOfType<ReturnToEditor>();
			GlobalState.SceneService.LevelNumber = 12;
			GlobalState.SceneService.TransitionToScene("Scenes/Level", true);
			PlayerLoop.Step();

			var level = Object.FindObjectOfType<Level>();
			// A play-test level carries exactly one modifier, DisplayRowNumbers, and no editor
			// manipulator remains.
			Assert.Equal(LevelModifierType.DisplayRowNumbers, level.Modifiers.Single().Key);
			Assert.Null(Object.FindObjectOfType<LevelManipulator>());

			// Reloading keeps level 12 and the scene name but builds a new Level, still with one
			// modifier.
			returner.ReloadLevel();
			PlayerLoop.Step();
			Assert.Equal(12, GlobalState.User.currentLevel);
			Assert.Equal("Scenes/Level", SceneManager.GetActiveScene().name);
			Assert.NotSame(level, Object.FindObjectOfType<Level>());
			Assert.Single(Object.FindObjectOfType<Level>().Modifiers);

			// Return takes two frames. Afterwards the old returner has been destroyed, so its
			// Unity bool test is false, and the editor has made a new one.
			returner.Return();
			PlayerLoop.Run(2);
			Assert.Equal("LevelEditor", SceneManager.GetActiveScene().name);
			Assert.NotNull(Object.FindObjectOfType<LevelManipulator>());
			Assert.NotSame(returner, Object.FindObjectOfType<ReturnToEditor>());
			Assert.False(returner);

			// Only the editor's new object answers a return now.
			int loads = 0;
			// Counts scene loads from here on; one return event must load exactly one scene.
			SceneManager.sceneLoaded += (scene, mode) => loads++;
			GlobalState.EventService.Dispatch(new TransitionToReturnSceneEvent());
			PlayerLoop.Step();
			Assert.Equal(1, loads);
		}
	}
}
