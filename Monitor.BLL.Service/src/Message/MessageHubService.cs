/*
 * Wraps a process-wide publish/subscribe hub so callers can register, unregister and send typed
 * messages. MessageHubService only forwards each call to an inner IMessageHub, which defaults to
 * EasyMessageHub. EasyMessageHub routes everything through the shared MessageHub.Instance and logs
 * hub errors. Subscriptions are kept in one static map from handler delegate to the token the hub
 * returned, and unregistering needs that token.
 */
using Easy.MessageHub;
using Log4NetLibrary;
using Monitor.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Monitor.BLL.Service.Message
{
    public class MessageHubService : IMessageHub
    {
        private IMessageHub _hub;
        public MessageHubService():this(new EasyMessageHub())
        {

        }

        /// <summary>
        /// Any IMessageHub can be passed in, and the forwarding below works the same over it.
        /// </summary>
        public MessageHubService( IMessageHub hub)
        {
            _hub = hub;
        }
        public bool RegisterMessage<TMessage>(Action<TMessage> action)
        {
            return _hub.RegisterMessage<TMessage>(action);
        }

        public bool SendMessage<TMessage>(TMessage msg)
        {
            return _hub.SendMessage<TMessage>(msg);
        }

        public bool UnRegisterMessage<TMessage>(Action<TMessage> action)
        {
            return _hub.UnRegisterMessage<TMessage>(action);
        }
    }

    public class EasyMessageHub : IMessageHub
    {          
        public EasyMessageHub()
        {
            // Each constructed instance attaches this handler to the single shared hub, so
            // exceptions raised inside subscribers reach the log.
            MessageHub.Instance.OnError += Instance_OnError;
        }

        private void Instance_OnError(object sender, MessageHubErrorEventArgs e)
        {
            StringBuilder bld = new StringBuilder();

            bld.Append(string.Format("EasyMessageHub {0}-{1}", e.Exception.Message, e.Exception.StackTrace));

            // The log service is looked up on each error; if the container yields null, the text
            // still goes to the console.
            var log = Ioc.Ioc.Get<ILogService>();
            if(log != null)
            {
                log.Error(bld.ToString());
            }

            Console.WriteLine(bld);
            
        }

        public void RegisterGlobalHandler(Action<Type, object> action)
        {
            MessageHub.Instance.RegisterGlobalHandler(action);
        }

        public bool SendMessage<TMessage>(TMessage message)
        {
            MessageHub.Instance.Publish<TMessage>(message);
            // Publish gives no result here, so success is reported unconditionally.
            return true;
        }

        /// <summary>
        /// Static, so all instances share one map. Delegate equality means the same method on the
        /// same target finds the same entry.
        /// </summary>
        private static Dictionary<object, Guid> HubToken = new Dictionary<object, Guid>();

        public bool RegisterMessage<TMessage>(Action<TMessage> action)
        {
            if(HubToken.ContainsKey(action))
            {
                HubToken[action] = MessageHub.Instance.Subscribe<TMessage>(action);
            }
            else
            {
                HubToken.Add(action, MessageHub.Instance.Subscribe<TMessage>(action));
            }
            return true;
        }

        public bool UnRegisterMessage<TMessage>(Action<TMessage> action)
        {
            if(HubToken.ContainsKey(action))
            {
                MessageHub.Instance.UnSubscribe(HubToken[action]);
                HubToken.Remove(action);
            }
            return true;
        }
    }
}
