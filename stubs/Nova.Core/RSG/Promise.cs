// Stand-in for the RSG promise library (Real Serious Games C-Sharp-Promise, not served by the
// package registry here): a promise of one value that is resolved or rejected once; handlers
// attached before or after settling run exactly once, on the thread that settles it (or at once,
// on the caller's thread, when it already has).
using System;
using System.Collections.Generic;

namespace RSG
{
    public enum PromiseState
    {
        Pending,
        Rejected,
        Resolved
    }

    public interface IPromise<PromisedT>
    {
        PromiseState CurState { get; }
        IPromise<PromisedT> Then(Action<PromisedT> onResolved);
        IPromise<PromisedT> Then(Action<PromisedT> onResolved, Action<Exception> onRejected);
        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform);
        IPromise<PromisedT> Catch(Action<Exception> onRejected);
        void Done(Action<PromisedT> onResolved);
        void Done();
    }

    public interface IPendingPromise<PromisedT> : IPromise<PromisedT>
    {
        void Resolve(PromisedT value);
        void Reject(Exception ex);
    }

    public class Promise<PromisedT> : IPendingPromise<PromisedT>
    {
        private readonly object _lock = new object();
        private readonly List<Action> _pending = new List<Action>();
        private PromisedT _value;
        private Exception _error;

        public PromiseState CurState { get; private set; }

        public Promise()
        {
            CurState = PromiseState.Pending;
        }

        /// <summary>Runs the resolver at once; an exception it throws rejects the promise.</summary>
        public Promise(Action<Action<PromisedT>, Action<Exception>> resolver) : this()
        {
            try
            {
                resolver(Resolve, Reject);
            }
            catch (Exception ex)
            {
                Reject(ex);
            }
        }

        public static IPromise<PromisedT> Resolved(PromisedT value)
        {
            var promise = new Promise<PromisedT>();
            promise.Resolve(value);
            return promise;
        }

        public static IPromise<PromisedT> Rejected(Exception ex)
        {
            var promise = new Promise<PromisedT>();
            promise.Reject(ex);
            return promise;
        }

        public void Resolve(PromisedT value)
        {
            Settle(PromiseState.Resolved, value, null);
        }

        public void Reject(Exception ex)
        {
            Settle(PromiseState.Rejected, default(PromisedT), ex ?? new Exception("rejected"));
        }

        private void Settle(PromiseState state, PromisedT value, Exception error)
        {
            List<Action> handlers;
            lock (_lock)
            {
                if (CurState != PromiseState.Pending)
                    throw new InvalidOperationException("The promise is already " + CurState + ".");
                _value = value;
                _error = error;
                CurState = state;
                handlers = new List<Action>(_pending);
                _pending.Clear();
            }
            foreach (Action handler in handlers)
                handler();
        }

        /// <summary>Runs the action once the promise has settled (now, if it already has).</summary>
        private void WhenSettled(Action action)
        {
            lock (_lock)
            {
                if (CurState == PromiseState.Pending)
                {
                    _pending.Add(action);
                    return;
                }
            }
            action();
        }

        public IPromise<PromisedT> Then(Action<PromisedT> onResolved)
        {
            return Then(onResolved, null);
        }

        public IPromise<PromisedT> Then(Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            var next = new Promise<PromisedT>();
            WhenSettled(() =>
            {
                if (CurState == PromiseState.Resolved)
                {
                    try
                    {
                        onResolved?.Invoke(_value);
                        next.Resolve(_value);
                    }
                    catch (Exception ex)
                    {
                        next.Reject(ex);
                    }
                }
                else
                {
                    try
                    {
                        onRejected?.Invoke(_error);
                    }
                    finally
                    {
                        next.Reject(_error);
                    }
                }
            });
            return next;
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform)
        {
            var next = new Promise<ConvertedT>();
            WhenSettled(() =>
            {
                if (CurState == PromiseState.Resolved)
                {
                    ConvertedT converted;
                    try
                    {
                        converted = transform(_value);
                    }
                    catch (Exception ex)
                    {
                        next.Reject(ex);
                        return;
                    }
                    next.Resolve(converted);
                }
                else
                {
                    next.Reject(_error);
                }
            });
            return next;
        }

        public IPromise<PromisedT> Catch(Action<Exception> onRejected)
        {
            var next = new Promise<PromisedT>();
            WhenSettled(() =>
            {
                if (CurState == PromiseState.Rejected)
                {
                    try
                    {
                        onRejected?.Invoke(_error);
                        next.Resolve(default(PromisedT));
                    }
                    catch (Exception ex)
                    {
                        next.Reject(ex);
                    }
                }
                else
                {
                    next.Resolve(_value);
                }
            });
            return next;
        }

        /// <summary>
        /// Here Done only attaches the handler through Then and drops the promise Then returns, so
        /// an exception thrown by onResolved is lost. In RSG, Done(onResolved) also ends the chain,
        /// and a rejection that no handler dealt with is raised through the static
        /// Promise.UnhandledException event, which this stub does not have.
        /// </summary>
        public void Done(Action<PromisedT> onResolved)
        {
            Then(onResolved);
        }

        /// <summary>
        /// This stub leaves the body empty, so a rejection that reaches the end of a chain is
        /// dropped without notice. In RSG, Done() adds a final handler that reports such a
        /// rejection through Promise.UnhandledException.
        /// </summary>
        public void Done()
        {
        }
    }
}
