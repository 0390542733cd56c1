/*
 * Base for components that call Resize once at Start, then again in LateUpdate whenever the screen
 * orientation differs from the last recorded one, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public abstract class OrientationChangeResizer : MonoBehaviour 
{
    UnityEngine.ScreenOrientation previousOrientation;

    void Awake()
    {
        // Recorded in Awake, so the first LateUpdate does not resize again right after Start.
        previousOrientation = Screen.orientation;
    }

    protected virtual void Start()
    {
        Resize( );
    }

    void LateUpdate( )
    {
        if ( Screen.orientation != previousOrientation )
        {
            previousOrientation = Screen.orientation;
            Resize( );
        }
    }

    protected abstract void Resize();
}
