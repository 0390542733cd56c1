/*
 * Shows the notification object only while FBService reports LoggedIn and the inbox holds at least
 * one message. This is checked at Start and again whenever either event arrives, and OnDestroy
 * removes both handlers.
 */
using Service;
using Social;
using Util;

using UnityEngine;

public class CheckNotification : MonoBehaviour
{
    [SerializeField]
    private GameObject notification;

    void Start()
    {
        GlobalState.EventService.AddEventHandler<ClearNewMessagesNotificationEvent>(ClearNewMessagesNotification);
        // Both events run the same recheck, so either a login or a clear refreshes visibility.
        GlobalState.EventService.AddEventHandler<FBLoginEvent>(ClearNewMessagesNotification);

        notification.SetActive(SingletonBehaviour<GlobalState>.Instance.Services.Get<Service.FBService>().LoggedIn && GlobalState.InboxService.Messages.Count > 0);
    }
    
    void ClearNewMessagesNotification()
    {
        notification.SetActive(SingletonBehaviour<GlobalState>.Instance.Services.Get<Service.FBService>().LoggedIn && GlobalState.InboxService.Messages.Count > 0);
    }

    void OnDestroy()
    {
        GlobalState.EventService.RemoveEventHandler<ClearNewMessagesNotificationEvent>(ClearNewMessagesNotification);
        GlobalState.EventService.RemoveEventHandler<FBLoginEvent>(ClearNewMessagesNotification);
    }
}

public class ClearNewMessagesNotificationEvent : GameEvent
{

}
