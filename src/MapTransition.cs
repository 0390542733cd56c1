/*
 * Turns next and previous world requests into a GoToWorldEvent on the global event service, aimed
 * one world above or below the loader's current WorldID.
 */
using UnityEngine;
using UnityEngine.UI;
using UI.Map;


/// <remarks>
/// Used in transitions to and from the map scene.
/// </remarks>
public class MapTransition : MonoBehaviour {

    [SerializeField]
    private MapChunkLoader mapLoader;

    [SerializeField]
    private MapChunkFactory chunkFactory;
    
    public void GoToNextWorld( ) {
        // For WorldID 3 this dispatches world 4; the previous-world path dispatches 2.
        GoToWorld(mapLoader.WorldID + 1);
    }
    
    public void GoToPreviousWorld( ) {
        GoToWorld(mapLoader.WorldID - 1);
    }
    
    private void GoToWorld(int worldID) {
        GlobalState.EventService.Dispatch(new UI.Map.GoToWorldEvent(worldID));
    }
}
