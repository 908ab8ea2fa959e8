/*
 * Forwards Unity's physics collision and trigger messages for its GameObject to six C# events, so
 * other code can react to this object's contacts by subscribing instead of adding its own
 * MonoBehaviour. Each event keeps its handlers in a private multicast delegate field and updates
 * that field with a lock-free compare-and-swap loop in add and remove. The Unity message methods
 * at the bottom invoke the matching field when Unity calls them. A subscribed handler stays
 * referenced by its field until it is removed.
 */
using UnityEngine;

namespace ZenvoRix
{
    public class ColliderEventListener : MonoBehaviour
    {
        /// <summary>
        /// Collision handlers receive Unity's Collision, which carries contact details, while
        /// HandleTrigger handlers receive only the other Collider.
        /// </summary>
        public delegate void HandleCollision(Collision c);

        public delegate void HandleTrigger(Collider c);

        /// <summary>
        /// DebuggerBrowsable Never hides these backing fields from debugger variable views, so
        /// subscribers are reached through the events rather than the raw delegates.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private HandleCollision collisionEnterHandlers;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private HandleCollision collisionExitHandlers;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private HandleCollision collisionStayHandlers;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private HandleTrigger triggerEnterHandlers;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private HandleTrigger triggerExitHandlers;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private HandleTrigger triggerStayHandlers;

        /// <summary>
        /// Each add and remove below uses the same retry loop, giving the result a plain field-like
        /// event would, written out explicitly for each event.
        /// </summary>
        public event HandleCollision OnCollisionEnterEvent
        {
            add
            {
                // Delegates are immutable, so Combine builds a new invocation list from the
                // snapshot and the field is swapped to it as a whole. Combine with a null value
                // returns the snapshot, so adding null changes nothing, and adding the same
                // handler twice makes it run twice per message.
                var current = collisionEnterHandlers;
                HandleCollision snapshot;
                do
                {
                    snapshot = current;
                    // CompareExchange stores the new delegate only if the field still holds
                    // current, and it returns whatever it found there. If another thread changed
                    // the field in between, the returned value differs from snapshot, and the loop
                    // repeats with that newer list so no concurrent subscription is lost.
                    current = System.Threading.Interlocked.CompareExchange(ref collisionEnterHandlers,
                        (HandleCollision) System.Delegate.Combine(snapshot, value),
                        current);
                } while (current != snapshot);
            }
            remove
            {
                var current = collisionEnterHandlers;
                HandleCollision snapshot;
                do
                {
                    snapshot = current;
                    // Remove takes out the last occurrence of value from the list. If value is not
                    // subscribed, the list comes back unchanged, and removing the only handler
                    // leaves the field null.
                    current = System.Threading.Interlocked.CompareExchange(ref collisionEnterHandlers,
                        (HandleCollision) System.Delegate.Remove(snapshot, value),
                        current);
                } while (current != snapshot);
            }
        }

        /// <summary>
        /// Feeds collisionExitHandlers, which OnCollisionExit invokes when contact ends; the add
        /// and remove logic matches OnCollisionEnterEvent.
        /// </summary>
        public event HandleCollision OnCollisionExitEvent
        {
            add
            {
                var current = collisionExitHandlers;
                HandleCollision snapshot;
                do
                {
                    snapshot = current;
                    current = System.Threading.Interlocked.CompareExchange(ref collisionExitHandlers,
                        (HandleCollision) System.Delegate.Combine(snapshot, value),
                        current);
                } while (current != snapshot);
            }
            remove
            {
                var current = collisionExitHandlers;
                HandleCollision snapshot;
                do
                {
                    snapshot = current;
                    current = System.Threading.Interlocked.CompareExchange(ref collisionExitHandlers,
                        (HandleCollision) System.Delegate.Remove(snapshot, value),
                        current);
                } while (current != snapshot);
            }
        }

        /// <summary>
        /// Stay handlers run from OnCollisionStay, which Unity calls repeatedly while contact
        /// lasts, so any work done in them repeats for as long as the objects touch.
        /// </summary>
        public event HandleCollision OnCollisionStayEvent
        {
            add
            {
                var current = collisionStayHandlers;
                HandleCollision snapshot;
                do
                {
                    snapshot = current;
                    current = System.Threading.Interlocked.CompareExchange(ref collisionStayHandlers,
                        (HandleCollision) System.Delegate.Combine(snapshot, value),
                        current);
                } while (current != snapshot);
            }
            remove
            {
                var current = collisionStayHandlers;
                HandleCollision snapshot;
                do
                {
                    snapshot = current;
                    current = System.Threading.Interlocked.CompareExchange(ref collisionStayHandlers,
                        (HandleCollision) System.Delegate.Remove(snapshot, value),
                        current);
                } while (current != snapshot);
            }
        }

        /// <summary>
        /// Trigger events follow the same pattern with HandleTrigger and are fed by the OnTrigger
        /// methods, which Unity calls for trigger overlaps involving this object's collider.
        /// </summary>
        public event HandleTrigger OnTriggerEnterEvent
        {
            add
            {
                var current = triggerEnterHandlers;
                HandleTrigger snapshot;
                do
                {
                    snapshot = current;
                    current = System.Threading.Interlocked.CompareExchange(ref triggerEnterHandlers,
                        (HandleTrigger) System.Delegate.Combine(snapshot, value),
                        current);
                } while (current != snapshot);
            }
            remove
            {
                var current = triggerEnterHandlers;
                HandleTrigger snapshot;
                do
                {
                    snapshot = current;
                    current = System.Threading.Interlocked.CompareExchange(ref triggerEnterHandlers,
                        (HandleTrigger) System.Delegate.Remove(snapshot, value),
                        current);
                } while (current != snapshot);
            }
        }

        public event HandleTrigger OnTriggerExitEvent
        {
            add
            {
                var current = triggerExitHandlers;
                HandleTrigger snapshot;
                do
                {
                    snapshot = current;
                    current = System.Threading.Interlocked.CompareExchange(ref triggerExitHandlers,
                        (HandleTrigger) System.Delegate.Combine(snapshot, value),
                        current);
                } while (current != snapshot);
            }
            remove
            {
                var current = triggerExitHandlers;
                HandleTrigger snapshot;
                do
                {
                    snapshot = current;
                    current = System.Threading.Interlocked.CompareExchange(ref triggerExitHandlers,
                        (HandleTrigger) System.Delegate.Remove(snapshot, value),
                        current);
                } while (current != snapshot);
            }
        }

        public event HandleTrigger OnTriggerStayEvent
        {
            add
            {
                var current = triggerStayHandlers;
                HandleTrigger snapshot;
                do
                {
                    snapshot = current;
                    current = System.Threading.Interlocked.CompareExchange(ref triggerStayHandlers,
                        (HandleTrigger) System.Delegate.Combine(snapshot, value),
                        current);
                } while (current != snapshot);
            }
            remove
            {
                var current = triggerStayHandlers;
                HandleTrigger snapshot;
                do
                {
                    snapshot = current;
                    current = System.Threading.Interlocked.CompareExchange(ref triggerStayHandlers,
                        (HandleTrigger) System.Delegate.Remove(snapshot, value),
                        current);
                } while (current != snapshot);
            }
        }

        /// <summary>
        /// Unity finds these private methods by name and calls them as physics messages, so
        /// renaming one stops its event from firing.
        /// </summary>
        private void OnCollisionEnter(Collision c)
        {
            // The null-conditional call reads the field once, so nothing runs when there are no
            // subscribers. A handler removed while this list is running still receives this call,
            // and an exception thrown by one handler stops the handlers after it.
            collisionEnterHandlers?.Invoke(c);
        }

        private void OnCollisionStay(Collision c)
        {
            collisionStayHandlers?.Invoke(c);
        }

        private void OnCollisionExit(Collision c)
        {
            collisionExitHandlers?.Invoke(c);
        }

        /// <summary>
        /// Trigger messages pass the other Collider rather than a Collision, which matches the
        /// HandleTrigger signature.
        /// </summary>
        private void OnTriggerEnter(Collider c)
        {
            triggerEnterHandlers?.Invoke(c);
        }

        private void OnTriggerStay(Collider c)
        {
            triggerStayHandlers?.Invoke(c);
        }

        private void OnTriggerExit(Collider c)
        {
            triggerExitHandlers?.Invoke(c);
        }
    }
}
