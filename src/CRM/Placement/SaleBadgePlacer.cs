/*
 * Places sale badge objects into one of two UI containers, portrait or landscape, and moves them
 * again when a tablet changes orientation. Start subscribes to the badge event and, on tablets
 * only, to rotation events, then applies the current orientation once. The badge handler stores
 * each placed badge in a list so later rotations can re-parent it.
 */
using DeviceOrientation;
using UnityEngine;
using System.Collections.Generic;

namespace CRM.Placement
{
    public class SaleBadgePlacer : MonoBehaviour
    {
        [SerializeField]
        private RectTransform saleBadgeContainer;
        [SerializeField]
        private RectTransform landscapeBadgeContainer;

        private List<GameObject> saleButtons;

        public void Start()
        {
            // The list is created before any handler is registered, because both handlers read it.
            saleButtons = new List<GameObject>();
            GlobalState.EventService.Persistent.AddEventHandler<SaleBadgeInstantiatedEvent>(OnSaleBadgeInstantiated);

            if (DeviceRotationListener.runningOnTablet)
            {
                GlobalState.EventService.AddEventHandler<DeviceRotationEvent>(SetLayoutByOrientation);
                // Applies the current orientation right away, since no rotation event may arrive
                // before badges need a layout.
                SetLayoutByOrientation(new DeviceRotationEvent(GlobalState.Instance.GetComponent<DeviceRotationListener>().screenOrientation));
            }
        }

        protected virtual void OnDestroy()
        {
            GlobalState.EventService.RemoveEventHandler<SaleBadgeInstantiatedEvent>(OnSaleBadgeInstantiated);
            GlobalState.EventService.RemoveEventHandler<DeviceRotationEvent>(SetLayoutByOrientation);
        }

        private void OnSaleBadgeInstantiated(SaleBadgeInstantiatedEvent saleBadgeInstantiatedEvent)
        {
            // Unsubscribes on the first call, so after the first badge event later ones are not
            // received.
            GlobalState.EventService.RemoveEventHandler<SaleBadgeInstantiatedEvent>(OnSaleBadgeInstantiated);
            if (GlobalState.Instance.GetComponent<DeviceRotationListener>().screenOrientation == ScreenOrientation.Portrait)
            {
                // Passing false keeps the badge's local layout values instead of preserving its
                // world position under the new parent.
                saleBadgeInstantiatedEvent.salePrefab.transform.SetParent(saleBadgeContainer, false);
            }
            else
            {
                // Any orientation other than Portrait, including upside-down portrait, uses the
                // landscape container.
                saleBadgeInstantiatedEvent.salePrefab.transform.SetParent(landscapeBadgeContainer, false);
            }
            saleBadgeInstantiatedEvent.salePrefab.SetActive(true);
            saleButtons.Add(saleBadgeInstantiatedEvent.salePrefab);
        }

        /// <summary>
        /// Every stored badge moves to the container that fits the new orientation.
        /// </summary>
        private void SetLayoutByOrientation(DeviceRotationEvent rotationEvent)
        {
            if (rotationEvent.orientation == ScreenOrientation.Portrait)
            {
                foreach (var button in saleButtons)
                {
                    button.transform.SetParent(saleBadgeContainer);
                    // SetParent here keeps world position, so the local position is reset to
                    // centre the badge in its new container.
                    button.transform.localPosition = Vector3.zero;
                }
            }
            else
            {
                foreach (var button in saleButtons)
                {
                    button.transform.SetParent(landscapeBadgeContainer);
                    button.transform.localPosition = Vector3.zero;
                }
            }
        }
    }
}
