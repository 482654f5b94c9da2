/*
 * In-process publish/subscribe bus that keys handler lists by the message's compile-time type and
 * runs each list in subscription order. Dispatching a type with no subscribers does nothing.
 */
using System;
using System.Collections.Generic;

    internal sealed class MessageBus : IMessageBus
    {
        #region Private Instance Variables

        private readonly Dictionary<Type, object> handlers = new Dictionary<Type, object>();

        #endregion

        #region Override Methods

        public void Dispatch<T>(T message) where T : IMessage
        {
            // typeof(T) is the static type at the call site, so a derived message dispatched
            // through a base-typed variable reaches only the base type's subscribers.
            Type messageType = typeof(T);
            if (handlers.ContainsKey(messageType) == true)
            {
                List<Action<T>> list = (List<Action<T>>)handlers[messageType];
                list.ForEach(handler =>
                {
                    if (handler != null)
                    {
                        handler(message);
                    }
                });
            }
        }

        /// <summary>
        /// There is no duplicate check, so subscribing one handler twice makes it run twice per
        /// message. Each list is stored as object and cast back to List&lt;Action&lt;T&gt;&gt; in
        /// Dispatch.
        /// </summary>
        public void Subscribe<T>(Action<T> handler)
        {
            dynamic list = new List<Action<T>>();
            Type messageType = typeof(T);
            if (handlers.ContainsKey(messageType) == false)
            {
                handlers[messageType] = list;
            }
            else
            {
                list = handlers[messageType];
            }

            list.Add(handler);
        }

        public void Unsubscribe<T>(Action<T> handler)
        {
            Type messageType = typeof(T);
            if (handlers.ContainsKey(messageType) == true)
            {
                dynamic list = handlers[messageType];
                // List.Remove drops only the first matching entry, and an emptied list stays in
                // the dictionary.
                list.Remove(handler);
            }
        }

        void IMessageChannel.Dispatch<T>(T message) { Dispatch(message); }

        void IMessageChannel.Subscribe<T>(Action<T> handler) { Subscribe(handler); }

        #endregion
    }
