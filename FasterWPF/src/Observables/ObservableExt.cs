using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using FasterWPF.Selectors;

namespace FasterWPF.Observables
{
    public static class ObservableExt
    {
        /// <summary>
        /// Makes one connectable observable of the event eventName raised by every K below the
        /// element (found now), hands it with the action to subscribe (which composes it and
        /// subscribes the action), then connects it. The connection is kept on the element under
        /// eventName and key, and is disposed by DisposeEventsOnAllParents with its other
        /// subscriptions.
        /// </summary>
        public static FrameworkElement SubscribeObservableOnParent<K, E>(this FrameworkElement chain, string key, string eventName, Action<EventPattern<E>> action, Action<IConnectableObservable<EventPattern<E>>, Action<EventPattern<E>>> subscribe) where K : FrameworkElement where E : EventArgs
        {
            IConnectableObservable<EventPattern<E>> observable = chain.SelectFrameworkElementsByType<K>()
                .Select(element => Observable.FromEventPattern<E>(element, eventName))
                .Merge()
                .Publish();
            subscribe(observable, action);
            IDisposable connection = observable.Connect();
            CommonExt.AddSubscription(chain, eventName, key, connection);
            return chain;
        }
    }
}
