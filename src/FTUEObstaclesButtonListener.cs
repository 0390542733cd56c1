/*
 * Fires the attached Animator's outro trigger and, on tablets only, also tells it whether the
 * screen is currently landscape.
 */
using UnityEngine;
using DeviceRotationListener = DeviceOrientation.DeviceRotationListener;
using Screen = UnityEngine.Screen;

public class FTUEObstaclesButtonListener : MonoBehaviour
{
    public void PlayOutro()
    {
        Animator animator = GetComponent<Animator>();
        animator.SetTrigger("ToOutro");
        if (DeviceRotationListener.runningOnTablet)
        {
            // Width greater than height counts as landscape; a square screen reads as portrait.
            animator.SetBool("landscape", Screen.width > Screen.height);
        }
    }
}
