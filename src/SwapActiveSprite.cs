using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cycles the sprite renderer through a serialized list, one step per Swap call.
/// </summary>
public class SwapActiveSprite : MonoBehaviour {

  [SerializeField] List<Sprite> sprites;

  int index;
  SpriteRenderer spriteRenderer;

  public void Start() {
    spriteRenderer = GetComponent<SpriteRenderer>();
  }

  /// <summary>
  /// Index starts at 0, so the first call shows sprites[1]. With three sprites it goes 1, 2, 0, 1
  /// and so on.
  /// </summary>
  public void Swap() {
    ++index;

    if (index == sprites.Count) {
      index = 0;
    }

    spriteRenderer.sprite = sprites[index];
  }
}
