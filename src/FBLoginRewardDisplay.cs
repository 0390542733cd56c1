/*
 * Shows the toToggle objects at start only if the user hasn't connected Facebook.
 */
using UnityEngine;

public class FBLoginRewardDisplay : MonoBehaviour
{
    [SerializeField] GameObject[] toToggle;

    void Start()
    {
        var isLoggedIn = GlobalState.User.hasConnectedFacebook;
        foreach (var obj in toToggle)
            obj.SetActive(!isLoggedIn);
    }
}
