/*
 * Deactivates its object one frame after Start when SideContent.OpenSideContentMap.InMap() returns
 * true.
 */
using UnityEngine;
using Util;

public class HideInSideContent : MonoBehaviour
{
    void Start()
    {
        if (SideContent.OpenSideContentMap.InMap())
        {
            FrameUtil.OnNextFrame(() =>
            {
                gameObject.SetActive(false);
            });
        }
    }
}
