/*
 * A Facebook connect popup variant that starts listening for login events once set up. When a
 * login result arrives, it queues a success or disconnected message popup and closes itself. Login
 * removes the first queued reconnect config and then starts a login with read permissions. LogOut
 * queues the disconnected message and closes.
 */
using System.Collections.Generic;
using Service;
using UnityEngine.UI;

namespace UI.Popup
{
    public class FBReconnectPopup : FBConnectPopup
    {
        public override void Setup(PopupConfig config)
        {
            base.Setup(config);
            // Subscribes after base setup, so OnLogin only reacts to login results that arrive
            // while this popup exists.
            GlobalState.EventService.Persistent.AddEventHandler<Social.FBLoginEvent>(OnLogin);

        }

        private const string CONNECTED_TITLE      = "popup_fbconnectsuccess_title";
        private const string CONNECTED_BODY       = "popup_fbconnectsuccess";
        
        private const string DISCONNECTED_TITLE   = "popup_fbdisconnected_title";
        private const string DISCONNECTED_BODY    = "popup_fbdisconnected";

        public override void Login()
        {
            foreach (var cfg in GlobalState.PopupService.Queue)
            {
                if (cfg.Type == PopupType.FBReconnect)
                {
                    // Modifying the collection inside foreach only works because the loop breaks
                    // at once; with standard collections, continuing to iterate would throw.
                    GlobalState.PopupService.Queue.Remove(cfg);
                    break;
                }
            }
                
            global::Util.SingletonBehaviour<GlobalState>.Instance.Services.Get<FBService>().LoginWithReadPermissions(null);
        }



        public void LogOut()
        {
            GlobalState.PopupService.Enqueue(new MessagePopupConfig(DISCONNECTED_TITLE, DISCONNECTED_BODY));
            Close();
        }

        protected override void OnDestroy()
        {
            GlobalState.EventService.RemoveEventHandler<Social.FBLoginEvent>(OnLogin);
            base.OnDestroy();
        }

        private void OnLogin(Social.FBLoginEvent evt)
        {
            // The message shown depends only on evt.Success: true gives the connected texts, false
            // gives the disconnected ones.
            GlobalState.PopupService.Enqueue(
                evt.Success
                ? new MessagePopupConfig(CONNECTED_TITLE, CONNECTED_BODY)
                : new MessagePopupConfig(DISCONNECTED_TITLE, DISCONNECTED_BODY)
            );

            Close();
        }
    }
}
