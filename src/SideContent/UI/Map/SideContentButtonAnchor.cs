/*
 * In play mode, spawns the map button prefab as a child and passes it the optional level-win
 * birds; the anchor object's name gives the button its number.
 */
using UnityEngine;

namespace SideContent.UI.Map
{
  public class SideContentButtonAnchor : MonoBehaviour
  {
    [SerializeField]
    private GameObject buttonPrefab;

    [SerializeField]
    private GameObject levelWinBirds;

    private void Awake()
    {
      if (Application.isPlaying)
      {
        // false keeps the prefab's local transform relative to the anchor.
        var instance = Instantiate(buttonPrefab, transform, false);
        if (levelWinBirds != null)
        {
          (instance as GameObject).GetComponent<SideContentMapButton>().SetBirds(levelWinBirds);
        }
      }
    }
  }
}
