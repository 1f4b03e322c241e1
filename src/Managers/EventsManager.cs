/*
 * A type-keyed event bus. Each typed listener is wrapped in an untyped delegate that casts the
 * event to T, and the wrappers for one event type are combined into a single multicast delegate. A
 * lookup from the original delegate to its wrapper allows later removal and blocks duplicate
 * registration. TriggerEvent dispatches by the event's exact runtime type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Managers
{
	public class EventsManager : MonoBehaviour
	{
		public delegate void EventDelegate(IEvent evnt);
		public delegate void EventDelegate<T>(T evnt) where T : IEvent;

		#region Properties
		public static EventsManager Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = FindObjectOfType(typeof(EventsManager)) as EventsManager;
				}
				return _instance;
			}
		}
		#endregion

		#region Fields
		private static EventsManager _instance;

		/// <summary>
		/// One combined delegate per event type, which holds the wrappers in the order they were
		/// added.
		/// </summary>
		private Dictionary<Type, EventDelegate> delegates = new Dictionary<Type, EventDelegate>();
		/// <summary>
		/// Maps each registered delegate to its wrapper, because removal needs the same wrapper
		/// instance that was combined.
		/// </summary>
		private Dictionary<Delegate, EventDelegate> delegatesLookup = new Dictionary<Delegate, EventDelegate>();
		#endregion

		#region System methods
		private void Awake()
		{
			if(_instance == null)
			{
				_instance = this;
			}
		}
		#endregion

		#region Public methods
		public void AddListener<T>(EventDelegate<T> delegat) where T : IEvent
		{
			// A delegate equal to one already registered is ignored, so it is never called twice
			// per event.
			if (delegatesLookup.ContainsKey(delegat)) return;

			EventDelegate internalDelegate = (tempEvent) => delegat((T)tempEvent);
			delegatesLookup[delegat] = internalDelegate;

			EventDelegate tempDelegate;
			if (delegates.TryGetValue(typeof(T), out tempDelegate))
			{
				// Combines with the existing chain and writes it back, since delegates are
				// immutable.
				delegates[typeof(T)] = tempDelegate += internalDelegate;
			}
			else
			{
				delegates[typeof(T)] = internalDelegate;
			}
		}

		public void RemoveListener<T>(EventDelegate<T> delegat) where T : IEvent
		{
			EventDelegate internalDelegate;
			if (delegatesLookup.TryGetValue(delegat, out internalDelegate))
			{
				EventDelegate tempDel;
				if (delegates.TryGetValue(typeof(T), out tempDel))
				{
					tempDel -= internalDelegate;
					// Drops the key when its last listener is removed, so TriggerEvent finds
					// nothing for that type.
					if (tempDel == null)
					{
						delegates.Remove(typeof(T));
					}
					else
					{
						delegates[typeof(T)] = tempDel;
					}
				}

				delegatesLookup.Remove(delegat);
			}
		}

		public void TriggerEvent(IEvent evnt)
		{
			EventDelegate del;
			// Only listeners registered for the exact runtime type are called, so a listener for a
			// base type or interface gets no derived events. An event with no listeners is a
			// no-op.
			if (delegates.TryGetValue(evnt.GetType(), out del))
			{
				del.Invoke(evnt);
			}
		}
		#endregion
	}
}
