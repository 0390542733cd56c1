/*
 * Component that destroys its own game object as soon as it starts.
 */
using Service;
using UI.Popup;
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{

    public FPSDisplay()
    {
    }

    public void Start()
    {
        GameObject.Destroy(this.gameObject);
    }
}
