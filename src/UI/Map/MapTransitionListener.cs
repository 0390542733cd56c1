/*
 * Subscribes to GoToWorldEvent at Start and answers each event by storing its world ID and the map
 * scene as return scene, then loading the map scene.
 */
using UnityEngine;

using Service;

namespace UI.Map
{
public class MapTransitionListener : MonoBehaviour
{
    [SerializeField]
    private MapChunkFactory mapChunkFactory;

    private void Start()
    {
        GlobalState.EventService.AddEventHandler( (GoToWorldEvent gameEvent) => GoToWorld(gameEvent) );
    }

    private static void GoToWorld(GoToWorldEvent gameEvent)
    {
        var sceneService = GlobalState.SceneService;
        // WorldID and ReturnScene are set before TransitionToScene starts the load.
        sceneService.WorldID = gameEvent.worldID;
        sceneService.ReturnScene = "Scenes/Map";
        sceneService.TransitionToScene("Scenes/Map", true);
    }
}
}
