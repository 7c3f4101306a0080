/*
 * Keeps one multicast handler per EventArgs subtype and routes raised events to the handler stored
 * under that exact type. Listeners are combined into and subtracted from that delegate, and a
 * type's entry is dropped when its last listener goes. Lookup is by exact type, so handlers
 * registered for a base type are not called when a subtype is raised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TorsaVex.Events
{
    public class EventDispatcher
    {
        #region Instance variables
        private Dictionary<Type, EventHandler<EventArgs>> m_listeners;
        #endregion

        #region Constructor
        public EventDispatcher()
        {
            m_listeners = new Dictionary<Type, EventHandler<EventArgs>>();
        }
        #endregion

        #region Public Methods
        public void AddListener<T>(EventHandler<EventArgs> listener) where T : EventArgs
        {
            AddListener(typeof(T), listener);
        }

        public void AddListener(Type eventType, EventHandler<EventArgs> listener)
        {
            // Types that are not strict subclasses of EventArgs are ignored without error, and
            // this includes EventArgs itself.
            if (eventType.IsSubclassOf(typeof(EventArgs)) == false) return;

            // If there is already a handler for this type, combine the handlers, otherwise set them.
            if (m_listeners.ContainsKey(eventType))
            {
                m_listeners[eventType] = (EventHandler<EventArgs>)Delegate.Combine(m_listeners[eventType], listener);
            }
            else m_listeners.Add(eventType, listener);
        }

        public void RemoveListener<T>(EventHandler<EventArgs> listener) where T : EventArgs
        {
            RemoveListener(typeof(T), listener);
        }

        public void RemoveListener(Type eventType, EventHandler<EventArgs> listener)
        {
            // There is no type check here. An unknown type or listener leaves the dictionary
            // unchanged.
            if (m_listeners.TryGetValue(eventType, out EventHandler<EventArgs> handler))
            {
                // Subtract the listener in the list of handlers.
                handler -= listener;

                // If there are no more registered events, remove the type from our dictionary.
                if (handler == null) m_listeners.Remove(eventType);
                else m_listeners[eventType] = handler;
            }
        }

        public void Raise<T>(object sender, EventArgs e) where T: EventArgs
        {
            Raise(typeof(T), sender, e);
        }

        public void Raise(Type eventType, object sender, EventArgs e)
        {
            if (m_listeners.TryGetValue(eventType, out EventHandler<EventArgs> handler))
            {
                // e is passed on as given, and it need not be an instance of eventType.
                handler(sender, e);
            }
        }
        #endregion
    }
}
