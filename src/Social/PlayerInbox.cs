/*
 * MonoBehaviour that registers itself as the inbox service and caches messages by id, backed by
 * the GS inbox API. Start creates the cache, registers the service and requests a listing. Each
 * listing merges its results into the cache by id. Existing entries are overwritten, but entries
 * missing from the new list are never dropped. Deleting removes ids from the cache at once, then
 * asks the API to delete them.
 */
using gs;
using gs.log;
using Service;

using System;
using System.Collections.Generic;
using UnityEngine;

namespace Social
{
    public class PlayerInbox : MonoBehaviour, InboxService, SharedService
    {
        private Dictionary<string, Dictionary<string, object>> messages;
        private gs.log.Logger logger;

        public PlayerInbox()
        {
        }

        public int MessageCount
        {
            get
            {
                // Counts only the cache, and messages stays null until Start has run.
                return this.messages.Count;
            }
        }

        public Dictionary<string, Dictionary<string, object>> Messages
        {
            get
            {
                // Each read starts another listing. The returned cache holds earlier results, plus
                // this one only if the API calls back before returning.
                this.GetMessages(GetMessagesCallback);

                return this.messages;
            }
        }

        public void Start()
        {
            this.messages = new Dictionary<string, Dictionary<string, object>>();
            // Registration happens in Start, not at construction.
            Util.SingletonBehaviour<GlobalState>.Instance.Services.SetInstance<InboxService>(this);

            this.logger = GlobalState.GetLogger(this.GetType());

            this.GetMessages(GetMessagesCallback);
        }

        public void SendMessage(string id, string type, string subject, Dictionary<string, object> parameters, Action<bool> callback = null)
        {
            GS.Api.inbox.Send(id, type, subject, parameters, callback);
        }

        public void SendMessage(string[] ids, string type, string subject, Dictionary<string, object> parameters, Action<bool> callback = null)
        {
            GS.Api.inbox.Send(ids, type, subject, parameters, callback);
        }

        public void GetMessages(Action<List<object>> callback)
        {
            GS.Api.inbox.List(callback);
        }

        public void DeleteMessages(List<string> messageIDs, Action<bool> callback = null)
        {
            // Unknown ids are skipped locally but are still passed on to the API call.
            foreach (var id in messageIDs)
            {
                if (this.messages.ContainsKey(id))
                {
                    this.messages.Remove(id);
                }
            }
            GS.Api.inbox.Del(messageIDs, callback);
        }
        
        private void GetMessagesCallback(List<object> results)
        {    
            if (results != null)
            {
                // The foreach casts each item to a dictionary, so any other item type throws
                // InvalidCastException.
                foreach (Dictionary<string, object> result in results)
                {
                    var id = result["id"] as string;
                    this.messages[id] = result;
                }
            }
            else
            {
                // A null listing leaves the cache unchanged and only logs an error.
                this.logger.Error("Player inbox failed to get messages");
            }
        }
    }
}
