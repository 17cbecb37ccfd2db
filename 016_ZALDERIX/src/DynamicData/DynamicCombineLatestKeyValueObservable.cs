/*
 * Turns a stream of keyed change sets into one stream of results. Each added item is mapped to a
 * member observable, and its latest value is cached. After every change set or member update, the
 * result selector folds all cached values into one value, which is pushed through a behavior
 * subject. OnNext drives Add and Remove while a flag mutes member callbacks, then calls Update
 * once at the end. The subscriptions dictionary is the shared state, holding one cached observable
 * and one disposable per live key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicData.Kernel;

using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DynamicData;
using DynamicData.Binding;

namespace DynamicData
{
    /// <summary>
    /// A collection member which invokes the specified result selector. Whenever
    /// any of the observable collection is updated, it will yield a notification.
    /// 
    /// Compared to the built-in CombineLatest, this will also yield a notification
    /// when the collection is updated (i.e add/remove members), in addition to
    /// when upstream members are updated.
    /// </summary>
    /// <typeparam name="TSource">The collection type.</typeparam>
    /// <typeparam name="TKey">The key type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <seealso cref="System.IObservable{TResult}" />
    /// <seealso cref="System.IObserver{TSource}" />
    public sealed class DynamicCombineLatestKeyValueObservable<TSource, TKey, TResult> : ISubject<IChangeSet<TSource, TKey>, TResult>
    {
        /// <summary>
        /// Behavior subject seeded with the initial value, so a subscriber always first gets the
        /// latest result, or the initial value before any change set arrives.
        /// </summary>
        private readonly ISubject<TResult> _subject;
        /// <summary>
        /// One entry per live key: Value of the cached observable is what Update reads, and
        /// Disposable ends both the update subscription and any cache wrapper created in Add.
        /// </summary>
        private readonly Dictionary<TKey, (IReadOnlyValueObservable<TResult> ValueObservable, IDisposable Disposable)> _subscriptions;
        private readonly Func<IEnumerable<TResult>, TResult> _resultSelectorFunc;
        private readonly Func<TSource, IObservable<TResult>> _memberSelectorFunc;
        /// <summary>
        /// True only while OnNext walks a change set; Update checks it so a batch emits one result
        /// instead of one per member notification.
        /// </summary>
        private bool _isProcessingChangeSet = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicCombineLatestKeyValueObservable{TSource, TKey, TResult}"/> class.
        /// </summary>
        /// <param name="memberSelector">The member observable selector.</param>
        /// <param name="resultSelector">The result selector.</param>
        /// <exception cref="System.ArgumentNullException">Observable collection or result selector is null.</exception>
        public DynamicCombineLatestKeyValueObservable(Func<TSource, IObservable<TResult>> memberSelector, Func<IEnumerable<TResult>, TResult> resultSelector, TResult initialValue)
        {
            _subscriptions = new Dictionary<TKey, (IReadOnlyValueObservable<TResult>, IDisposable)>();
            _memberSelectorFunc = memberSelector ?? throw new ArgumentNullException(nameof(memberSelector));
            _resultSelectorFunc = resultSelector ?? throw new ArgumentNullException(nameof(resultSelector));
            _subject = new BehaviorSubject<TResult>(initialValue);
        }

        private void Add(TKey key, IObservable<TResult> observable)
        {
            // Actually this happens
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (observable == null)
            {
                throw new ArgumentNullException(nameof(observable));
            }

            //// Use cached version for performance optimization
            var valueObservable = observable as IReadOnlyValueObservable<TResult>;
            IDisposable disposable;

            // An observable that already exposes a current value is used as is, and only the
            // Update subscription is tracked; any other is wrapped by ToCached, and the wrapper is
            // disposed together with its subscription.
            if (valueObservable != null)
            {
                disposable = valueObservable.Subscribe(_ => Update());
            }
            else
            {
                valueObservable = observable.ToCached(); // wrap in cached version
                IDisposable updateDisposable = valueObservable.Subscribe(_ => Update());
                disposable = StableCompositeDisposable.Create(valueObservable, updateDisposable);
            }

            // Dictionary.Add throws ArgumentException if the key is already present, so a second
            // Add for a live key fails.
            _subscriptions.Add(key, (valueObservable, disposable));
        }

        private void Remove(TKey key)
        {
            // Actually this happens
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            // The indexer throws KeyNotFoundException for a key that was never added; disposing
            // before removal stops any further Update calls from that member.
            _subscriptions[key].Disposable.Dispose();
            _subscriptions.Remove(key);
        }

        private void Update()
        {
            if (!_isProcessingChangeSet)
            {
                // Example with a summing selector: cached values 2 and 3 give 5; after a change
                // set adds a member whose value is 4, one emission of 9 follows.
                _subject.OnNext(_resultSelectorFunc(_subscriptions.Values.Select(obs => obs.ValueObservable.Value)));
            }
        }

        public IDisposable Subscribe(IObserver<TResult> observer) => _subject.SubscribeSafe(observer);
        public void OnNext(IChangeSet<TSource, TKey> changes)
        {
            if (changes == null)
            {
                throw new ArgumentNullException(nameof(changes));
            }

            _isProcessingChangeSet = true;
            foreach (Change<TSource, TKey> change in changes)
            {
                // Only Add, Remove and Update change the subscriptions; other reasons leave them
                // untouched, yet the change set still ends with one recomputation.
                switch (change.Reason)
                {
                    case ChangeReason.Add:
                        {
                            Add(change.Key, _memberSelectorFunc(change.Current));
                            break;
                        }

                    case ChangeReason.Remove:
                        {
                            Remove(change.Key);
                            break;
                        }

                    case ChangeReason.Update:
                        {
                            Remove(change.Key);
                            Add(change.Key, _memberSelectorFunc(change.Current));
                            break;
                        }
                }
            }
            _isProcessingChangeSet = false;
            Update();
        }

        private void Clear()
        {
            foreach (var (_, disposable) in _subscriptions.Values)
            {
                disposable.Dispose();
            }

            _subscriptions.Clear();
        }

        public void OnCompleted()
        {
            Clear();
            _subject.OnCompleted();
        }

        public void OnError(Exception error)
        {
            Clear();
            _subject.OnError(error);
        }
    }
}
