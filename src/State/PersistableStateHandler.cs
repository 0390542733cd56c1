/*
 * Child handlers work on nested dictionaries of their parent's state, each found or created under
 * its key, so whatever a child writes lands inside the one saved tree. A child's persisting change
 * goes to the callback it was built with. BuildStateHandler and GetOrCreate pass
 * NotifyListenersCallback, which runs the parent's OnStateChanged and so hands the change on to
 * the parent's own listener.
 */
using System;
using System.Collections.Generic;

namespace State {
  // A state handler that keeps child handlers and containers in its own part of the state, each
  // under its key.
  public class PersistableStateHandler : StateHandler {
    public PersistableStateHandler() {}

    /// <summary>
    /// The key the handler's part of the state is kept under when built with BuildStateHandler.
    /// </summary>
    public virtual string Key {
      get { return GetType().Name; }
    }

    /// <summary>
    /// The container is named by the child's Key, so a Purchasables child is stored under
    /// "Purchasables" unless that type overrides Key.
    /// </summary>
    protected T BuildStateHandler<T>(IDictionary<string, object> state) where T : PersistableStateHandler, new() {
      T handler = new T();
      return Attach(handler, handler.Key, state, NotifyListenersCallback);
    }

    protected T BuildStateHandlerWithKeyAndCallback<T>(string key, IDictionary<string, object> state, Action<object> callback) where T : StateHandler, new() {
      return Attach(new T(), key, state, callback);
    }

    protected IDictionary<string, object> GetOrCreateStateContainer(string key) {
      return Container(state, key);
    }

    /// <summary>
    /// Builds at most one handler per key; a later call with the same key returns the cached one,
    /// even when containerKey differs.
    /// </summary>
    protected T GetOrCreate<T>(Dictionary<string, T> cache, string containerKey, string key) where T : StateHandler, new() {
      T handler;
      if (!cache.TryGetValue(key, out handler)) {
        handler = BuildStateHandlerWithKeyAndCallback<T>(key, GetOrCreateStateContainer(containerKey), NotifyListenersCallback);
        cache[key] = handler;
      }
      return handler;
    }

    private static T Attach<T>(T handler, string key, IDictionary<string, object> state, Action<object> callback) where T : StateHandler {
      handler.listener = callback;
      handler.Initialize(Container(state, key));
      return handler;
    }

    /// <summary>
    /// A missing entry, or one that is not a string-keyed dictionary, is replaced by a new empty
    /// dictionary.
    /// </summary>
    private static IDictionary<string, object> Container(IDictionary<string, object> state, string key) {
      object container;
      if (!state.TryGetValue(key, out container) || !(container is IDictionary<string, object>)) {
        container = new Dictionary<string, object>();
        state[key] = container;
      }
      return (IDictionary<string, object>)container;
    }
  }
}
