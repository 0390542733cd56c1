using System.Collections.Generic;
using System.Linq;
using LevelEditor.Manipulator;
using Model;
using Modifiers;
using UnityEngine;

namespace LevelEditor {
  /// <summary>
  /// Holds the puzzle being edited and a view per bubble, places and removes bubbles at grid
  /// positions, and groups the changes into actions that Undo takes back one at a time.
  /// </summary>
  public class LevelManipulator : MonoBehaviour {
    // Distance between two cells; odd rows sit half a cell to the right.
    public const float CELL_SIZE = 100f;

    [SerializeField] RectTransform bubbleContainer;
    [SerializeField] GameObject bubbleView;

    readonly MutablePuzzleData puzzle = new MutablePuzzleData();
    readonly Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();
    // Each action is the list of (old, new) bubble pairs it changed, in order.
    readonly List<List<KeyValuePair<BubbleData, BubbleData>>> actions = new List<List<KeyValuePair<BubbleData, BubbleData>>>();
    readonly Dictionary<ManipulatorActionType, ManipulatorAction> tools = new Dictionary<ManipulatorActionType, ManipulatorAction> {
      { ManipulatorActionType.Place, new PlaceBubbleAction() },
      { ManipulatorActionType.Delete, new DeleteBubbleAction() }
    };

    public MutablePuzzleData Puzzle => puzzle;

    public IDictionary<string, GameObject> Views => views;

    public ManipulatorActionType ActionType { get; private set; }

    /// <summary>
    /// The bubble the Place tool puts down.
    /// </summary>
    public BubbleData Brush { get; set; } = new BubbleData { Type = BubbleType.Blue };

    public void SetActionType(ManipulatorActionType type) {
      ActionType = type;
    }

    /// <summary>
    /// Starts the next undoable action; an action with no change yet is kept open instead.
    /// </summary>
    public void BeginNewAction() {
      if (actions.Count == 0 || actions[actions.Count - 1].Count > 0) {
        actions.Add(new List<KeyValuePair<BubbleData, BubbleData>>());
      }
    }

    /// <summary>
    /// Takes back every change of the last action.
    /// </summary>
    public void Undo() {
      if (actions.Count > 0 && actions[actions.Count - 1].Count == 0) {
        actions.RemoveAt(actions.Count - 1);
      }
      if (actions.Count == 0) {
        return;
      }
      var last = actions[actions.Count - 1];
      actions.RemoveAt(actions.Count - 1);
      for (int i = last.Count - 1; i >= 0; i--) {
        Replace(last[i].Value, last[i].Key);
      }
    }

    /// <summary>
    /// Applies the current tool at the position.
    /// </summary>
    public void Perform(GridPosition position) {
      ManipulatorAction tool;
      if (tools.TryGetValue(ActionType, out tool)) {
        tool.Perform(this, position);
      }
    }

    public BubbleData GetBubble(int x, int y) {
      return puzzle.Bubbles.FirstOrDefault(b => b.X == x && b.Y == y);
    }

    public void PlaceBubble(BubbleData bubble) {
      Record(GetBubble(bubble.X, bubble.Y), bubble);
    }

    public void RemoveBubble(GridPosition position) {
      var old = GetBubble(position.X, position.Y);
      if (old != null) {
        Record(old, null);
      }
    }

    public GridPosition ToGridPosition(Vector2 local) {
      int y = Mathf.RoundToInt(-local.y / CELL_SIZE);
      float offset = (y % 2 != 0) ? CELL_SIZE / 2 : 0;
      return new GridPosition(Mathf.RoundToInt((local.x - offset) / CELL_SIZE), y);
    }

    public Vector2 ToLocalPosition(int x, int y) {
      float offset = (y % 2 != 0) ? CELL_SIZE / 2 : 0;
      return new Vector2(x * CELL_SIZE + offset, -y * CELL_SIZE);
    }

    void Record(BubbleData old, BubbleData bubble) {
      if (actions.Count == 0) {
        BeginNewAction();
      }
      actions[actions.Count - 1].Add(new KeyValuePair<BubbleData, BubbleData>(old, bubble));
      Replace(old, bubble);
    }

    void Replace(BubbleData old, BubbleData bubble) {
      var bubbles = puzzle.Bubbles.ToList();
      if (old != null) {
        bubbles.Remove(old);
        Destroy(views[old.Key]);
        views.Remove(old.Key);
      }
      if (bubble != null) {
        bubbles.Add(bubble);
        views[bubble.Key] = CreateView(bubble);
      }
      puzzle.Bubbles = bubbles;
    }

    GameObject CreateView(BubbleData bubble) {
      var view = (GameObject) Instantiate(bubbleView, bubbleContainer, false);
      view.name = bubble.Type.ToString();
      ((RectTransform) view.transform).anchoredPosition = ToLocalPosition(bubble.X, bubble.Y);
      if (bubble.modifiers != null) {
        foreach (var data in bubble.modifiers) {
          var modifier = BubbleModifier.Create(data.type);
          if (modifier != null) {
            modifier.ApplyToEditorObject(view, data, bubble);
          }
        }
      }
      return view;
    }
  }
}
