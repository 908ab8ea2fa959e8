using System;

namespace DRATEREX.IAP.Promises
{
    /// <summary>
    /// A promise whose value is not read: only its completion or its error is.
    /// </summary>
    public interface IPromise
    {
        IPromise Then(Action onResolved);
        IPromise Catch(Action<Exception> onRejected);
    }

    /// <summary>
    /// Handlers added after the promise settled run at once.
    /// </summary>
    public interface IPromise<T>
    {
        IPromise Then(Action<T> onResolved);
        /// <summary>
        /// The returned promise is rejected when this one is, or when the transform throws.
        /// </summary>
        IPromise<TConverted> Then<TConverted>(Func<T, TConverted> transform);
        IPromise<T> Catch(Action<Exception> onRejected);
    }

    /// <summary>
    /// The side that settles a promise; it may settle only once.
    /// </summary>
    public interface IPendingPromise<T>
    {
        void Resolve(T value);
        void Reject(Exception error);
    }
}
