/*
 * A promise that settles once. Resolve or Reject stores the outcome and runs the handlers queued
 * so far, and handlers added later run at once with the stored outcome. Then builds a new promise
 * through Chain, which forwards rejection and turns a throwing transform into a rejection. Catch
 * adds to this promise and returns it.
 */
using System;
using System.Collections.Generic;

namespace DRATEREX.IAP.Promises
{
    public class Promise<T> : IPromise<T>, IPendingPromise<T>, IPromise
    {
        private enum State
        {
            Pending,
            Resolved,
            Rejected
        }

        /// <summary>
        /// Only Settle moves the state out of Pending, and it does so once.
        /// </summary>
        private State _state = State.Pending;
        private T _value;
        private Exception _error;
        private readonly List<Action<T>> _resolveHandlers = new List<Action<T>>();
        private readonly List<Action<Exception>> _rejectHandlers = new List<Action<Exception>>();

        public void Resolve(T value)
        {
            Settle(State.Resolved, value, null);
        }

        public void Reject(Exception error)
        {
            Settle(State.Rejected, default(T), error);
        }

        public IPromise Then(Action<T> onResolved)
        {
            // The value passes through unchanged, so the chained promise resolves with the same
            // value after onResolved runs. An exception thrown by onResolved rejects it instead.
            return Chain(value =>
            {
                onResolved(value);
                return value;
            });
        }

        public IPromise<TConverted> Then<TConverted>(Func<T, TConverted> transform)
        {
            return Chain(transform);
        }

        public IPromise<T> Catch(Action<Exception> onRejected)
        {
            // Returns this same promise rather than a new one, so a later Then still sees the
            // original outcome.
            AddHandlers(null, onRejected);
            return this;
        }

        IPromise IPromise.Then(Action onResolved)
        {
            // The value is dropped, and the non-generic caller only learns that the promise
            // completed.
            return Then(value => onResolved());
        }

        IPromise IPromise.Catch(Action<Exception> onRejected)
        {
            AddHandlers(null, onRejected);
            return this;
        }

        private Promise<TConverted> Chain<TConverted>(Func<T, TConverted> transform)
        {
            var result = new Promise<TConverted>();
            // A rejection of this promise goes straight to result.Reject, so errors flow down the
            // chain without running the transform.
            AddHandlers(value =>
            {
                TConverted converted;
                try
                {
                    converted = transform(value);
                }
                catch (Exception error)
                {
                    // For example, if transform throws on the value 3, result is rejected with
                    // that exception and its resolve handlers never run.
                    result.Reject(error);
                    return;
                }
                result.Resolve(converted);
            }, result.Reject);
            return result;
        }

        private void AddHandlers(Action<T> onResolved, Action<Exception> onRejected)
        {
            switch (_state)
            {
                case State.Pending:
                    // Null handlers are skipped, so Catch adds nothing to the resolve list.
                    if (onResolved != null) _resolveHandlers.Add(onResolved);
                    if (onRejected != null) _rejectHandlers.Add(onRejected);
                    break;
                case State.Resolved:
                    onResolved?.Invoke(_value);
                    break;
                default:
                    onRejected?.Invoke(_error);
                    break;
            }
        }

        private void Settle(State state, T value, Exception error)
        {
            // A second Resolve or Reject throws, and the handlers do not run again.
            if (_state != State.Pending)
            {
                throw new InvalidOperationException("A promise can only be settled once; it is already " + _state + ".");
            }

            _state = state;
            _value = value;
            _error = error;

            // The handlers are taken out first, so a handler that adds another runs it at once.
            var resolveHandlers = _resolveHandlers.ToArray();
            var rejectHandlers = _rejectHandlers.ToArray();
            _resolveHandlers.Clear();
            _rejectHandlers.Clear();

            // Only the matching list runs, and the other list's handlers are dropped.
            if (state == State.Resolved)
            {
                foreach (var handler in resolveHandlers) handler(value);
            }
            else
            {
                foreach (var handler in rejectHandlers) handler(error);
            }
        }
    }
}
