/*
 * On tablets only, keeps the content's layout in step with the screen orientation: portrait gets a
 * vertical layout group, vertical scrolling and the vertical position, and every other orientation
 * gets the horizontal ones. Start subscribes to rotation events and applies the current
 * orientation once. OnDestroy unsubscribes.
 */
using DeviceOrientation;
using UnityEngine;
using UnityEngine.UI;
using Util;

public class LiveEventOrientationHandler : MonoBehaviour
{
    [SerializeField] private RectTransform content;

    [SerializeField] private float verticalLayoutGroupSpacing;
    [SerializeField] private float horizontalLayoutGroupSpacing;

    [SerializeField] private Vector2 verticalContentPosition;
    [SerializeField] private Vector2 horizontalContentPosition;

    private void Start()
    {
        if (DeviceRotationListener.runningOnTablet)
        {
            GlobalState.EventService.AddEventHandler<DeviceRotationEvent>(SetLayoutByOrientation);
            // The current orientation is read from the listener on the global state object and
            // applied right away, since no rotation event may arrive until the device turns.
            SetLayoutByOrientation(new DeviceRotationEvent(GlobalState.Instance.GetComponent<DeviceRotationListener>().screenOrientation));
        }
    }

    private void OnDestroy()
    {
        GlobalState.EventService.RemoveEventHandler<DeviceRotationEvent>(SetLayoutByOrientation);
    }

    private void SetLayoutByOrientation(DeviceRotationEvent rotationEvent)
    {
        HorizontalLayoutGroup horizontalLayoutGroup = content.GetComponent<HorizontalLayoutGroup>();
        VerticalLayoutGroup verticalLayoutGroup = content.GetComponent<VerticalLayoutGroup>();
        // Only Portrait takes this branch, so every other orientation value, upside-down portrait
        // included, gets the horizontal layout.
        if (rotationEvent.orientation == ScreenOrientation.Portrait)
        {
            if (horizontalLayoutGroup != null)
            {
                Destroy(horizontalLayoutGroup);
            }

            if (verticalLayoutGroup == null)
            {
                // The new group is added a frame later because Destroy is deferred to the end of
                // the frame, and until then the old layout group is still on the object.
                FrameUtil.OnNextFrame(() =>
                {
                    verticalLayoutGroup = content.gameObject.AddComponent<VerticalLayoutGroup>();
                    verticalLayoutGroup.spacing = verticalLayoutGroupSpacing;
                });
            }

            content.anchoredPosition = verticalContentPosition;
            GetComponent<ScrollRect>().vertical = true;
        }
        else
        {
            if (verticalLayoutGroup != null)
            {
                Destroy(verticalLayoutGroup);
            }

            if (horizontalLayoutGroup == null)
            {
                FrameUtil.OnNextFrame(() =>
                {
                    horizontalLayoutGroup = content.gameObject.AddComponent<HorizontalLayoutGroup>();
                    horizontalLayoutGroup.spacing = horizontalLayoutGroupSpacing;
                });
            }

            content.anchoredPosition = horizontalContentPosition;
            GetComponent<ScrollRect>().vertical = false;
        }
    }
}
