/*
 * Builds a query-string URL from BaseURL and app, user and device details. It queues a web view
 * popup whose Next config is a settings popup, then closes the enclosing SettingsPopup.
 */
using gs;
using UI.Popup;
using UnityEngine;

public class ShowCSWebView : MonoBehaviour
{
    [SerializeField] private string BaseURL;       
    
    public void ShowPage()
    {
        var versionString = "version=" + Application.version;
        // SocialId loses its first two characters; a null id sends fbid=Guest.
        var fbIdString = "fbid=" + ((GS.Api.SocialId != null) ? GS.Api.SocialId.Remove(0,2) : "Guest");
        var clientIdString = "clientId=" + GS.Api.ClientId;
        var deviceString = "device=" + SystemInfo.deviceModel;
        var osString = "os=" + SystemInfo.operatingSystem;

        var URL = string.Format("{0}?{1}&{2}&{3}&{4}&{5}", BaseURL, versionString, fbIdString, clientIdString, deviceString, osString);
        GlobalState.PopupService.Enqueue(new WebViewPopupConfig()
        {
            URL = URL,
            Next = new SettingsPopupConfig() 
            { 
                title = "Settings", 
                userID = "ID: " + GS.Api.ClientId,
                appVersion = "v" + Application.version
            }
        });

        // Expects a SettingsPopup on this object or an ancestor.
        var popup = GetComponentInParent<SettingsPopup>();
        popup.Close();
    }
}
