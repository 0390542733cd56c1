/*
 * Facebook login, logout and friend-list events posted as GameEvent subclasses. Friend results
 * share one base that holds the list, and the subclass type alone tells game friends from
 * invitable friends.
 */
using System.Collections.Generic;
using Facebook.Unity;

namespace Social {

    public class FBLoginBeginEvent : GameEvent {
        public readonly bool isAutoLogin;

        /// <summary>
        /// isAuto defaults to false, so a plain new FBLoginBeginEvent() marks a login that is not
        /// automatic.
        /// </summary>
        public FBLoginBeginEvent(bool isAuto = false) {
            this.isAutoLogin = isAuto;
        }
    }

    public class FBLoginEvent : GameEvent {
        public FBEventType type;

        public FBLoginEvent(FBEventType result) {
            this.type = result;
        }

        public bool Success {
            // Any FBEventType other than Success reads as failure here.
            get { return type == FBEventType.Success; }
        }
    }

    public class FBLogoutEvent : GameEvent {}

    public abstract class FriendsLoadedEvent : GameEvent {
        public List<FBFriendBaseInfo> friends;

        protected FriendsLoadedEvent(List<FBFriendBaseInfo> friends) {
            this.friends = friends;
        }
    }

    public class GameFriendsLoadedEvent : FriendsLoadedEvent {
        public GameFriendsLoadedEvent(List<FBFriendBaseInfo> friends) : base(friends) {}
    }

    public class InvitableFriendsLoadedEvent : FriendsLoadedEvent {
        public InvitableFriendsLoadedEvent(List<FBFriendBaseInfo> friends) : base(friends) {}
    }
}
