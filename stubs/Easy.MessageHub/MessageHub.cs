// Stand-in for the third-party Easy.MessageHub library (no registry serves it): only the members
// Monitor.BLL.Service's EasyMessageHub calls. A message published is handed, on the publishing
// thread, to every subscriber of its type or of a type it derives from, after the global handler; a
// subscriber that throws is reported through OnError and the others still get the message.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Easy.MessageHub
{
    public sealed class MessageHubErrorEventArgs : EventArgs
    {
        public MessageHubErrorEventArgs(Exception e, Guid token)
        {
            Exception = e;
            Token = token;
        }

        public Exception Exception { get; private set; }

        public Guid Token { get; private set; }
    }

    public sealed class MessageHub
    {
        static readonly MessageHub _instance = new MessageHub();

        readonly object _locker = new object();
        readonly List<KeyValuePair<Guid, KeyValuePair<Type, Action<object>>>> _subscriptions = new List<KeyValuePair<Guid, KeyValuePair<Type, Action<object>>>>();
        Action<Type, object> _globalHandler;

        public static MessageHub Instance
        {
            get { return _instance; }
        }

        public event EventHandler<MessageHubErrorEventArgs> OnError;

        public void RegisterGlobalHandler(Action<Type, object> onMessage)
        {
            _globalHandler = onMessage;
        }

        public Guid Subscribe<T>(Action<T> action)
        {
            Guid token = Guid.NewGuid();
            lock (_locker)
            {
                _subscriptions.Add(new KeyValuePair<Guid, KeyValuePair<Type, Action<object>>>(token,
                    new KeyValuePair<Type, Action<object>>(typeof(T), m => action((T)m))));
            }
            return token;
        }

        public void UnSubscribe(Guid token)
        {
            lock (_locker)
            {
                _subscriptions.RemoveAll(s => s.Key == token);
            }
        }

        public void Publish<T>(T message)
        {
            Type type = typeof(T);
            Action<Type, object> global = _globalHandler;
            if (global != null)
            {
                global(type, message);
            }
            List<KeyValuePair<Guid, KeyValuePair<Type, Action<object>>>> targets;
            lock (_locker)
            {
                targets = _subscriptions.Where(s => s.Value.Key.IsAssignableFrom(type)).ToList();
            }
            foreach (var target in targets)
            {
                try
                {
                    target.Value.Value(message);
                }
                catch (Exception e)
                {
                    EventHandler<MessageHubErrorEventArgs> error = OnError;
                    if (error != null)
                    {
                        error(this, new MessageHubErrorEventArgs(e, target.Key));
                    }
                }
            }
        }
    }
}
