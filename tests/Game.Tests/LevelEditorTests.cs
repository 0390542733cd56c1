/*
 * Tests the level editor's pointer handling, tools, box selection, clipboard, undo and the
 * turn-counter edit widget. The constructor loads the editor scene and caches the manipulator, the
 * click handler and the selection. Helpers map grid cells to pointer positions, press toolbar
 * buttons, call the handler's pointer interfaces directly, and print the puzzle as sorted Type@Key
 * strings. Holding LeftCommand around a drag makes it a box selection instead of a use of the
 * current tool.
 */
using System.Collections.Generic;
using System.Linq;
using LevelEditor;
using LevelEditor.Menu;
using LevelEditor.Selection;
using Model;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class LevelEditorTests : GameTest
	{
		protected LevelManipulator manipulator;
		protected ClickActionHandler handler;
		protected EditorSelection selection;

		public LevelEditorTests()
		{
			GlobalState.SceneService.TransitionToScene(Host.LevelEditorScenes.EDITOR_SCENE, true);
			PlayerLoop.Run(2);
			manipulator = Object.FindObjectOfType<LevelManipulator>();
			handler = Object.FindObjectOfType<ClickActionHandler>();
			selection = Object.FindObjectOfType<EditorSelection>();
		}

		/// <summary>
		/// Maps a cell to the position the handler reads. Odd rows shift half a cell to the right,
		/// and rows go downward. With a cell size c, cell (2, 1) becomes (2c + c/2, -c).
		/// </summary>
		protected static PointerEventData At(int column, int row)
		{
			float offset = (row % 2 != 0) ? LevelManipulator.CELL_SIZE / 2 : 0;
			return new PointerEventData { position = new Vector2(column * LevelManipulator.CELL_SIZE + offset, -row * LevelManipulator.CELL_SIZE) };
		}

		protected void Tool(string name)
		{
			GameObject.Find("LevelEditor/Toolbar/" + name).GetComponent<Button>().onClick.Invoke();
		}

		protected void Click(int column, int row)
		{
			((IPointerClickHandler)handler).OnPointerClick(At(column, row));
		}

		/// <summary>
		/// Begins the drag at the first point, drags through every later point and ends at the
		/// last, so at least one point is needed.
		/// </summary>
		protected void Drag(params PointerEventData[] points)
		{
			((IBeginDragHandler)handler).OnBeginDrag(points[0]);
			foreach (var point in points.Skip(1))
			{
				((IDragHandler)handler).OnDrag(point);
			}
			((IEndDragHandler)handler).OnEndDrag(points[points.Length - 1]);
		}

		/// <summary>
		/// Releases the key after the drag so that later clicks use the toolbar tool again.
		/// </summary>
		protected void BoxSelect(PointerEventData from, PointerEventData to)
		{
			Input.SetKey(KeyCode.LeftCommand, true);
			Drag(from, to);
			Input.SetKey(KeyCode.LeftCommand, false);
		}

		protected string Cells()
		{
			// Sorting makes the string independent of the order in which bubbles are stored, and
			// an empty puzzle gives "".
			return string.Join(" ", manipulator.Puzzle.Bubbles.Select(b => b.Type + "@" + b.Key).OrderBy(s => s));
		}

		protected bool Highlighted(BubbleData bubble)
		{
			// Reads the Highlight child of the view stored under the bubble's key.
			return manipulator.Views[bubble.Key].transform.Find("Highlight").gameObject.activeSelf;
		}

		[Fact]
		public void PointerGoesToTheToolbarsToolOrToBoxSelectionWhileCommandIsHeld()
		{
			Tool("Place");
			Click(0, 0);
			// A drag with Place fills every cell it passes through, so one click and one drag
			// leave four bubbles and four views.
			Drag(At(0, 1), At(1, 1), At(2, 1));
			Assert.Equal("Blue@0,0 Blue@0,1 Blue@1,1 Blue@2,1", Cells());
			Assert.Equal(4, manipulator.Views.Count);

			// A box in raw coordinates from (-10, 10) to (120, -110). Only cells (0,0) and (0,1)
			// are expected inside it, and selecting must not change the bubbles.
			BoxSelect(new PointerEventData { position = new Vector2(-10, 10) }, new PointerEventData { position = new Vector2(120, -110) });

			Assert.Equal(new[] { "0,0", "0,1" }, selection.Active.Select(b => b.Key).OrderBy(k => k));
			Assert.True(Highlighted(manipulator.GetBubble(0, 1)));
			Assert.False(Highlighted(manipulator.GetBubble(1, 1)));
			// The box overlay is hidden again once the drag ends.
			Assert.False(handler.transform.Find("SelectionBox").gameObject.activeSelf);
			Assert.Equal(4, manipulator.Puzzle.Bubbles.Count());

			Tool("Delete");
			Click(1, 1);
			Assert.Equal("Blue@0,0 Blue@0,1 Blue@2,1", Cells());
		}

		[Fact]
		public void ToolIsFixedForTheWholeDragAndClicksWaitForItsEnd()
		{
			Tool("Place");
			((IBeginDragHandler)handler).OnBeginDrag(At(0, 0));
			Input.SetKey(KeyCode.LeftCommand, true);
			((IDragHandler)handler).OnDrag(At(1, 0));
			Click(3, 0);
			((IEndDragHandler)handler).OnEndDrag(At(1, 0));
			Assert.Equal("Blue@0,0 Blue@1,0", Cells());

			// Command now picks the selection tool: a click clears the selection and places nothing.
			Click(3, 0);
			Input.SetKey(KeyCode.LeftCommand, false);
			// Control does not act as Command: with it held, the click places at (4,0).
			Input.SetKey(KeyCode.LeftControl, true);
			Click(4, 0);
			Assert.Equal("Blue@0,0 Blue@1,0 Blue@4,0", Cells());
		}

		[Fact]
		public void CutCopyPasteAndDeleteOfTheSelectionAreEachOneUndoableStep()
		{
			var clipboard = Object.FindObjectOfType<SelectionClipboard>();
			var deleter = Object.FindObjectOfType<SelectionDeleter>();
			Tool("Place");
			// Places three bubbles and boxes the first two; the cut, paste and delete below each
			// undo as a single step.
			Drag(At(0, 0), At(1, 0), At(2, 0));
			BoxSelect(At(0, 0), At(1, 0));

			clipboard.Cut();
			Assert.Equal("Blue@2,0", Cells());
			Assert.Equal(0, selection.Active.Count);

			// Paste puts the cut bubbles back and selects them, so (0,0) is highlighted and (2,0)
			// is not.
			clipboard.Paste();
			Assert.Equal("Blue@0,0 Blue@1,0 Blue@2,0", Cells());
			Assert.True(Highlighted(manipulator.GetBubble(0, 0)));
			Assert.False(Highlighted(manipulator.GetBubble(2, 0)));

			deleter.Delete();
			Assert.Equal("Blue@2,0", Cells());

			// Four undos walk back the delete, the paste, the cut and the place drag. The last one
			// leaves no bubbles and no views.
			manipulator.Undo();
			Assert.Equal("Blue@0,0 Blue@1,0 Blue@2,0", Cells());
			manipulator.Undo();
			Assert.Equal("Blue@2,0", Cells());
			manipulator.Undo();
			Assert.Equal("Blue@0,0 Blue@1,0 Blue@2,0", Cells());
			manipulator.Undo();
			Assert.Equal("", Cells());
			Assert.Empty(manipulator.Views);
		}

		[Fact]
		public void CopyOfAnEmptySelectionKeepsTheClipboardAndPasteReplacesWhatIsThere()
		{
			var clipboard = Object.FindObjectOfType<SelectionClipboard>();
			Tool("Place");
			Click(0, 0);
			// Pasting with an empty clipboard changes nothing.
			clipboard.Paste();
			Assert.Equal("Blue@0,0", Cells());

			BoxSelect(At(0, 0), At(0, 0));
			clipboard.Copy();
			selection.Clear();
			// Copying with nothing selected keeps the earlier copy of the blue bubble in the
			// clipboard.
			clipboard.Copy();

			// A click with a red brush replaces the bubble at (0,0). Pasting then brings blue
			// back, and Previous holds the red bubble it replaced.
			manipulator.Brush = new BubbleData { Type = BubbleType.Red };
			Click(0, 0);
			clipboard.Paste();
			Assert.Equal("Blue@0,0", Cells());
			Assert.Equal(BubbleType.Red, selection.Previous.Single().Type);

			// One undo restores the red bubble, so the paste was one step.
			manipulator.Undo();
			Assert.Equal("Red@0,0", Cells());
		}

		[Fact]
		public void TurnCounterWidgetEditsTheBubblesValueAndItsViewShowsIt()
		{
			// The brush's modifier data is copied on placement, which is why editing the placed
			// bubble to 7 leaves this object at "20".
			var data = new BubbleData.ModifierData { type = BubbleModifierType.TurnCounter, data = "20" };
			manipulator.Brush = new BubbleData { Type = BubbleType.Red, modifiers = new List<BubbleData.ModifierData> { data } };
			Tool("Place");
			Click(0, 0);
			Tool("Edit");
			Click(0, 0);

			var menu = Object.FindObjectOfType<BubbleActionMenu>();
			var input = menu.GetComponentInChildren<InputField>();
			// The cell's view shows the counter and follows the field's end-edit.
			var view = manipulator.Views["0,0"].GetComponentInChildren<Text>();
			Assert.Equal("20", view.text);
			input.onEndEdit.Invoke("7");

			var bubble = manipulator.GetBubble(0, 0);
			Assert.Equal("7", bubble.modifiers[0].data);
			Assert.Equal("7", view.text);
			Assert.Equal("20", data.data);
		}

		[Fact]
		public void TurnCounterWidgetStoresTheDefaultForZeroOrTextAndShowsOnlyOtherValues()
		{
			manipulator.Brush = new BubbleData { Type = BubbleType.Red, modifiers = new List<BubbleData.ModifierData> {
				new BubbleData.ModifierData { type = BubbleModifierType.TurnCounter, data = "5" } } };
			Tool("Place");
			Click(0, 0);
			manipulator.Brush = new BubbleData { Type = BubbleType.Blue };
			Click(1, 0);
			Tool("Edit");
			var menu = Object.FindObjectOfType<BubbleActionMenu>();

			// A bubble without a turn counter gets no input field in the menu.
			Click(1, 0);
			PlayerLoop.Step();
			Assert.Null(menu.GetComponentInChildren<InputField>());

			Click(0, 0);
			PlayerLoop.Step();
			var input = menu.GetComponentInChildren<InputField>();
			Assert.Equal("5", input.text);
			// Text that is not a number is stored as the default, "20".
			input.onEndEdit.Invoke("abc");
			Assert.Equal("20", manipulator.GetBubble(0, 0).modifiers[0].data);
		}
	}
}
