/*
 * Button handler that queues a popup titled "Mail". It uses the mail popup when the inbox holds
 * messages and the no-mail popup when the count is zero.
 */
using Service;
using UI.Popup;
using UnityEngine;

public class MailBoxButton : MonoBehaviour
{
    public MailBoxButton()
    {
    }

    public void ShowMail()
    {
        int msgCount = GlobalState.Instance.Services.Get<InboxService>().MessageCount;
        PopupType type = msgCount > 0 ? PopupType.Mail : PopupType.NoMail;
        var config = new PopupConfig { title = "Mail", Type = type };
        GlobalState.PopupService.Enqueue(config);
    }
}
