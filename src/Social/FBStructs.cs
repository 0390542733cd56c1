/*
 * Plain data holders for Facebook SDK calls and results. FBAppRequestData bundles the arguments of
 * an app request with its result callback, FBFeedShareData does the same for a feed share, and
 * FBFriendBaseInfo is the unchangeable id, name and URL record carried in the friend-list events.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;

namespace Social {

    public struct FBAppRequestData {
        public string message;
        public OGActionType actionType;
        public string objectId;
        public IEnumerable<string> friendList;
        public string data;
        public string title;
        public FacebookDelegate<IAppRequestResult> callback;

        /// <summary>
        /// message, actionType, objectId and friendList must be given; data and title fall back to
        /// empty strings and callback to null.
        /// </summary>
        public FBAppRequestData(string message, OGActionType actionType, string objectId, IEnumerable<string> friendList, string data="", string title="", FacebookDelegate<IAppRequestResult> callback=null) {
            this.message = message;
            this.actionType = actionType;
            this.objectId = objectId;
            this.friendList = friendList;
            this.data = data;
            this.title = title;
            this.callback = callback;
        }
    }

    public struct FBFeedShareData {
        public string toId;   // The id of the person to share with
        public Uri link;       // A link that points back to the app
        public string linkName; // The name of the link
        public string linkCaption; // The caption of the link
        public string linkDescription; // The description of the link
        public Uri picture;    // The URL of a picture to attach to this post
        public string mediaSource;
        public FacebookDelegate<IShareResult> callback;

        #region Constructor
        /// <summary>
        /// Every parameter is optional, so callers name only what they need;
        /// default(FBFeedShareData) skips this constructor and leaves the strings null instead of
        /// empty.
        /// </summary>
        public FBFeedShareData(string toId="",
                        Uri link=null,
                        string linkName="",
                        string linkCaption="",
                        string linkDescription="",
                        Uri picture=null,
                        string mediaSource="",
                        FacebookDelegate<IShareResult> callback=null) {
            this.toId = toId;
            this.link = link;
            this.linkName = linkName;
            this.linkCaption = linkCaption;
            this.linkDescription = linkDescription;
            this.picture = picture;
            this.mediaSource = mediaSource;
            this.callback = callback;
        }
        #endregion
    }

    public class FBFriendBaseInfo {
        public readonly string ID;
        public readonly string Name;
        public readonly string URL;

        /// <summary>
        /// Fields are readonly, so the values passed here are fixed for the object's life.
        /// </summary>
        public FBFriendBaseInfo(string ID, string name, string url) {
            this.ID = ID;
            this.Name = name;
            this.URL = url;
        }
    }
}
