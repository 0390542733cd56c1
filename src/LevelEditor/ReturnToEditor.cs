/*
 * Keeps one object alive while a level is played from the editor, so the player can go back to the
 * editor or reload the level. Start subscribes to scene loads and to the return event. Return
 * dispatches that event, and its handler loads the LevelEditor scene. Each scene load other than
 * the editor adds row numbers to any Level found. Loading the editor scene unsubscribes both
 * handlers and destroys the object.
 */
using Model;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace LevelEditor
{
    public class ReturnToEditor : MonoBehaviour
    {
        public void Start()
        {
            // Without this the object would be destroyed by the scene change and could not handle
            // the next load.
            DontDestroyOnLoad(gameObject);
            SceneManager.sceneLoaded += OnSceneLoaded;
            GlobalState.EventService.Persistent.AddEventHandler<TransitionToReturnSceneEvent>(OnReturn);
        }

        public void Return()
        {
            GlobalState.EventService.Dispatch<TransitionToReturnSceneEvent>(
                    new TransitionToReturnSceneEvent());
        }

        public void ReloadLevel()
        {
            // The user's current level is set from the scene service before the active scene
            // reloads.
            GlobalState.User.currentLevel = GlobalState.SceneService.LevelNumber;
            GlobalState.SceneService.TransitionToScene(
                            SceneManager.GetActiveScene().name, true);
        }

        private void OnReturn()
        {
            GlobalState.SceneService.TransitionToScene("LevelEditor", true);
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (SceneManager.GetActiveScene().name == "LevelEditor")
            {
                SceneManager.sceneLoaded -= OnSceneLoaded;
                GlobalState.EventService.RemoveEventHandler<TransitionToReturnSceneEvent>(OnReturn);
                Destroy(gameObject);
            }
            else
            {
                Level level = FindObjectOfType<Level> ();
                if (level != null)
                {
                    level.AddModifier(LevelModifierType.DisplayRowNumbers, null);
                }
            }
        }
    }
}
