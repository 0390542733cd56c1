/*
 * In development builds, shows the GUID of the level the scene service will load next. It parses
 * that level's JSON with the current level number. In other builds the text object is left as it
 * is.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelGUIDDisplay : MonoBehaviour {
  [SerializeField] Text guidText;

  void Start() {
    if (Util.SingletonBehaviour<GlobalState>.Instance.Config.development) {
      guidText.gameObject.SetActive(true);
      var levelProvider = GlobalState.SceneService;
      var rawLevelData = Model.LevelData.FromJSON(levelProvider.LevelNumber, levelProvider.NextLevelData);
      guidText.text = rawLevelData.GUID;
    }
  }
}
