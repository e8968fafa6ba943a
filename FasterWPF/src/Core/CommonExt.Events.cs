/*
 * Attaches handlers to containers, to the children and inner containers of their composites, and
 * to their item Borders, by reflection, by Rx FromEventPattern, or by counting left-button clicks.
 * Each attachment yields an IDisposable that is recorded in a per-container list kept among the
 * SettingsManager settings; the unsubscribe methods dispose the entries whose name and key match
 * and drop them from the list. Handlers meant for every item Border are stored as BorderEvent
 * factories: AddBorderEvent runs one on each composite already in the composite lookup, and
 * EndComposite runs all of them, through AttachBorderEvents, on each later composite. The child
 * and container overloads that take no key find their composite through Current, so they must run
 * between BeginComposite and EndComposite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FasterWPF
{
    /// <summary>
    /// Event subscriptions of containers, their composites and children. Every subscription is
    /// kept on its container under a name (the event name, or the kind of click) and the key of
    /// its composite, so it can be disposed by name and key, with its composite, or with all the
    /// container's subscriptions by DisposeEventsOnAllParents.
    /// </summary>
    public static partial class CommonExt
    {
        /// <summary>
        /// One recorded attachment: Name is the event name or a tag such as a click kind, Key is
        /// null for a subscription on the parent itself and otherwise the composite key, and
        /// disposing Handle detaches the handler.
        /// </summary>
        internal class Subscription
        {
            public string Name;
            public string Key;
            public IDisposable Handle;
        }

        /// <summary>
        /// A handler set for the item Borders of a container: attached to each composite added
        /// later (Attach may return null to leave one out).
        /// </summary>
        internal class BorderEvent
        {
            public string Name;
            /// <summary>
            /// Gets the item Border and returns the disposable of what it attached, or null when it
            /// attached nothing.
            /// </summary>
            public Func<Border, IDisposable> Attach;
        }

        /// <summary>
        /// Each tag names both a BorderEvent and every Subscription that event yields, so a single
        /// name finds both the factory and the handlers it attached.
        /// </summary>
        private const string SingleClickOnBorder = "MouseSingleClickOnBorder";
        private const string DoubleClickOnBorder = "MouseDoubleClickOnBorder";

        private static List<Subscription> GetSubscriptions(FrameworkElement chain)
        {
            // The list is created on first use and then stored under "Subscriptions" on the
            // container, so every later call works on that same list.
            return SettingsManager.GetOrCreateSetting(chain, "Subscriptions", () => new List<Subscription>());
        }

        internal static void AddSubscription(FrameworkElement chain, string name, string key, IDisposable handle)
        {
            GetSubscriptions(chain).Add(new Subscription() { Name = name, Key = key, Handle = handle });
        }

        internal static void DisposeSubscriptions(FrameworkElement chain, Func<Subscription, bool> which)
        {
            List<Subscription> subscriptions = GetSubscriptions(chain);
            // ToList takes a snapshot first, because Remove changes the list inside the loop and a
            // foreach over the live list would throw InvalidOperationException.
            foreach (Subscription subscription in subscriptions.Where(which).ToList())
            {
                subscription.Handle.Dispose();
                subscriptions.Remove(subscription);
            }
        }

        private static List<BorderEvent> GetBorderEvents(FrameworkElement chain)
        {
            return SettingsManager.GetOrCreateSetting(chain, "BorderEvents", () => new List<BorderEvent>());
        }

        private static void AttachBorderEvent(FrameworkElement chain, Border itemBorder, BorderEvent borderEvent)
        {
            IDisposable handle = borderEvent.Attach(itemBorder);
            // A null handle means the factory declined this Border (the double-click predicate
            // refused it), so nothing is recorded for it.
            if (handle != null)
            {
                AddSubscription(chain, borderEvent.Name, itemBorder.GetKey(), handle);
            }
        }

        /// <summary>
        /// Called from EndComposite for each new composite, before the parent's IParent receives
        /// the Border.
        /// </summary>
        private static void AttachBorderEvents(FrameworkElement chain, Border itemBorder)
        {
            foreach (BorderEvent borderEvent in GetBorderEvents(chain))
            {
                AttachBorderEvent(chain, itemBorder, borderEvent);
            }
        }

        /// <summary>
        /// Sets a handler for the item Borders of the container: those already there and those
        /// added later.
        /// </summary>
        private static void AddBorderEvent(FrameworkElement chain, string name, Func<Border, IDisposable> attach)
        {
            BorderEvent borderEvent = new BorderEvent() { Name = name, Attach = attach };
            // The factory goes into the list before the loop, so composites ended from now on get
            // it through AttachBorderEvents, while the loop covers those that already went through
            // EndComposite; no Border gets it twice.
            GetBorderEvents(chain).Add(borderEvent);
            foreach (object itemBorder in chain.GetCompositeLookupDictionary().Values.ToList())
            {
                // The cast holds because EndComposite stores only item Borders in the composite
                // lookup.
                AttachBorderEvent(chain, (Border)itemBorder, borderEvent);
            }
        }

        /// <summary>
        /// Adds a handler of any compatible delegate type to the named CLR event of target.
        /// </summary>
        private static IDisposable AttachHandler(object target, string eventName, Delegate handler)
        {
            // GetEvent(string) finds public events only; a name that does not match one throws
            // InvalidPropertyException carrying the event name.
            EventInfo eventInfo = target.GetType().GetEvent(eventName);
            if (eventInfo == null)
            {
                throw new InvalidPropertyException(target.GetType().Name + " has no event " + eventName + ".", eventName);
            }
            // A handler already of the event's delegate type is used as it is; otherwise a
            // delegate of that type is bound to the same target and method, so an Action<object,
            // RoutedEventArgs> can serve a RoutedEventHandler event. CreateDelegate throws
            // ArgumentException when the signatures do not fit.
            Delegate typedHandler = eventInfo.EventHandlerType.IsInstanceOfType(handler) ? handler : Delegate.CreateDelegate(eventInfo.EventHandlerType, handler.Target, handler.Method);
            eventInfo.AddEventHandler(target, typedHandler);
            // Removal uses the same typedHandler instance that was added, so the handler really
            // comes off the event.
            return Disposable.Create(() => eventInfo.RemoveEventHandler(target, typedHandler));
        }

        private static IDisposable Observe<E>(object target, string eventName, Action<EventPattern<E>> handler)
        {
            // Rx finds the event by name through reflection and adds its handler on Subscribe;
            // disposing the result removes it.
            return Observable.FromEventPattern<E>(target, eventName).Subscribe(handler);
        }

        private static IDisposable OnClicks(UIElement target, int clickCount, Action<object, MouseButtonEventArgs> handler)
        {
            // MouseLeftButtonDown fires on every press of a click run, with ClickCount 1, 2, 3 and
            // so on. With an exact match, a double click runs a single-click handler once (first
            // press) and a double-click handler once (second press), and the third press of a
            // triple click runs neither.
            MouseButtonEventHandler clickHandler = (sender, e) =>
            {
                if (e.ClickCount == clickCount)
                {
                    handler(sender, e);
                }
            };
            target.MouseLeftButtonDown += clickHandler;
            return Disposable.Create(() => target.MouseLeftButtonDown -= clickHandler);
        }

        private static FrameworkElement CurrentChild(FrameworkElement chain, int row, int column)
        {
            // Throws InvalidOperationException from Current when no composite is open, and
            // KeyNotFoundException when nothing was added at that row and column.
            return (FrameworkElement)chain.GetChildLookupDictionary()[ChildKey(Current(chain).GetKey(), row, column)];
        }

        #region On the parent itself

        public static T SubscribeEventOnParent<T>(this T chain, string eventName, Delegate handler) where T : FrameworkElement
        {
            // The null key marks a subscription on the parent itself, which is the only kind the
            // parent-level unsubscribe methods match.
            AddSubscription(chain, eventName, null, AttachHandler(chain, eventName, handler));
            return chain;
        }

        public static T SubscribeEventOnParent<T, E>(this T chain, string eventName, Action<object, E> handler) where T : FrameworkElement where E : EventArgs
        {
            AddSubscription(chain, eventName, null, Observe<E>(chain, eventName, ep => handler(ep.Sender, ep.EventArgs)));
            return chain;
        }

        public static T SubscribeEventOnParent<T, E>(this T chain, string eventName, Action<EventPattern<E>> handler) where T : FrameworkElement where E : EventArgs
        {
            AddSubscription(chain, eventName, null, Observe<E>(chain, eventName, handler));
            return chain;
        }

        public static T SubscribeSelectionChangedOnParent<T>(this T chain, Action<object, SelectionChangedEventArgs> handler) where T : FrameworkElement
        {
            return chain.SubscribeEventOnParent<T, SelectionChangedEventArgs>("SelectionChanged", handler);
        }

        public static T UnsubscribeSelectionChangedOnParent<T>(this T chain) where T : FrameworkElement
        {
            // The null-key test leaves alone any SelectionChanged subscribed on a child under the
            // same name, since those carry a composite key.
            DisposeSubscriptions(chain, s => s.Name == "SelectionChanged" && s.Key == null);
            return chain;
        }

        public static T SubscribeMouseDoubleClickOnParent<T>(this T chain, Action<object, MouseButtonEventArgs> handler) where T : FrameworkElement
        {
            // Recorded under "MouseDoubleClick" with a null key; DisposeEventsOnAllParents removes
            // it with the rest.
            AddSubscription(chain, "MouseDoubleClick", null, OnClicks(chain, 2, handler));
            return chain;
        }

        /// <summary>
        /// Reports the changes of a dependency property through its Changed CLR event (such as
        /// IsEnabledChanged) as ValueChangedEventArgs.
        /// </summary>
        public static T SubscribeDependencyEventOnParent<T>(this T chain, string eventName, Action<EventPattern<ValueChangedEventArgs>> handler) where T : FrameworkElement
        {
            EventInfo eventInfo = chain.GetType().GetEvent(eventName);
            DependencyEventListener listener = new DependencyEventListener(chain);
            // The observer is subscribed to the listener's ValueChanged before the listener hooks
            // the element's event, so no change is raised before the observer can see it.
            IDisposable observer = Observe<ValueChangedEventArgs>(listener, "ValueChanged", handler);
            listener.SubscribeEvent(eventInfo);
            // The one recorded disposable undoes both steps: the observer first, then the
            // listener's hook on the element.
            AddSubscription(chain, eventName, null, Disposable.Create(() =>
            {
                observer.Dispose();
                listener.UnsubscribeEvent(eventInfo);
            }));
            return chain;
        }

        #endregion

        #region On children and inner containers

        public static T SubscribeEventOnChild<K, T>(this T chain, int row, int column, string eventName, Delegate handler) where K : FrameworkElement where T : FrameworkElement
        {
            return chain.SubscribeEventOnChild<K, T>(row, column, eventName, handler, null);
        }

        /// <summary>
        /// Subscribes the K at row and column of the current composite, when the predicate (if
        /// any) accepts it.
        /// </summary>
        public static T SubscribeEventOnChild<K, T>(this T chain, int row, int column, string eventName, Delegate handler, Func<K, bool> predicate) where K : FrameworkElement where T : FrameworkElement
        {
            // The cast throws InvalidCastException when the child at that place is not a K.
            K child = (K)CurrentChild(chain, row, column);
            // When the predicate refuses the child, nothing is attached or recorded and the chain
            // is still returned.
            if (predicate == null || predicate(child))
            {
                // Recorded under the open composite's key, so disposing subscriptions by that key
                // also removes this one.
                AddSubscription(chain, eventName, Current(chain).GetKey(), AttachHandler(child, eventName, handler));
            }
            return chain;
        }

        public static T SubscribeEventOnChild<K, T, E>(this T chain, int row, int column, string eventName, Action<object, E> handler) where K : FrameworkElement where T : FrameworkElement where E : EventArgs
        {
            K child = (K)CurrentChild(chain, row, column);
            AddSubscription(chain, eventName, Current(chain).GetKey(), Observe<E>(child, eventName, ep => handler(ep.Sender, ep.EventArgs)));
            return chain;
        }

        /// <summary>
        /// Subscribes the K at row and column of the composite key already on the parent.
        /// </summary>
        public static T SubscribeEventOnChild<K, T, E>(this T chain, string key, int row, int column, string eventName, Action<EventPattern<E>> handler) where K : FrameworkElement where T : FrameworkElement where E : EventArgs
        {
            // No composite needs to be open here; key must name a composite already ended, and a
            // place with no child throws KeyNotFoundException.
            K child = (K)chain.GetChildLookupDictionary()[ChildKey(key, row, column)];
            AddSubscription(chain, eventName, key, Observe<E>(child, eventName, handler));
            return chain;
        }

        public static T SubscribeMouseSingleClickOnChild<K, T>(this T chain, int row, int column, Action<object, MouseButtonEventArgs> handler) where K : FrameworkElement where T : FrameworkElement
        {
            K child = (K)CurrentChild(chain, row, column);
            // The tag "MouseSingleClickOnChild" sets these apart from the single clicks on inner
            // containers and on item Borders.
            AddSubscription(chain, "MouseSingleClickOnChild", Current(chain).GetKey(), OnClicks(child, 1, handler));
            return chain;
        }

        public static T SubscribeEventOnContainer<C, T>(this T chain, string eventName, Delegate handler) where C : FrameworkElement where T : FrameworkElement
        {
            Border itemBorder = Current(chain);
            // The "Container" prefix keeps subscriptions on an inner container apart from
            // same-named ones on children of the same composite, and it is the name
            // UnsubscribeContainerEventByKey rebuilds to find them.
            AddSubscription(chain, "Container" + eventName, itemBorder.GetKey(), AttachHandler(Container(itemBorder), eventName, handler));
            return chain;
        }

        public static T SubscribeEventOnContainer<C, T, E>(this T chain, string eventName, Action<object, E> handler) where C : FrameworkElement where T : FrameworkElement where E : EventArgs
        {
            Border itemBorder = Current(chain);
            AddSubscription(chain, "Container" + eventName, itemBorder.GetKey(), Observe<E>(Container(itemBorder), eventName, ep => handler(ep.Sender, ep.EventArgs)));
            return chain;
        }

        public static T UnsubscribeContainerEventByKey<T>(this T chain, string eventName, string key) where T : FrameworkElement
        {
            DisposeSubscriptions(chain, s => s.Name == "Container" + eventName && s.Key == key);
            return chain;
        }

        public static T SubscribeMouseSingleClickOnContainer<C, T>(this T chain, Action<object, MouseButtonEventArgs> handler) where C : FrameworkElement where T : FrameworkElement
        {
            Border itemBorder = Current(chain);
            // "ContainerMouseSingleClick" is "Container" plus "MouseSingleClick", which is the
            // name UnsubscribeMouseSingleClickOnContainerByKey passes on.
            AddSubscription(chain, "ContainerMouseSingleClick", itemBorder.GetKey(), OnClicks(Container(itemBorder), 1, handler));
            return chain;
        }

        public static T UnsubscribeMouseSingleClickOnContainerByKey<T>(this T chain, string key) where T : FrameworkElement
        {
            return chain.UnsubscribeContainerEventByKey("MouseSingleClick", key);
        }

        #endregion

        #region On item Borders

        /// <summary>
        /// Subscribes the item Border of a composite, kept under its key on the parent T.
        /// </summary>
        public static Border SubscribeEventOnBorder<T, E>(this Border composite, string key, string eventName, Action<EventPattern<E>> handler) where T : FrameworkElement where E : EventArgs
        {
            // The subscription is recorded on the parent read from the Border's CompositeParent
            // property, so disposing the parent's subscriptions also removes this one.
            AddSubscription(composite.GetParentFromComposite<T>(), eventName, key, Observe<E>(composite, eventName, handler));
            return composite;
        }

        /// <summary>
        /// A single-click handler on every item Border of the container, present and later.
        /// </summary>
        public static T SubscribeMouseSingleClickOnBorder<T>(this T chain, Action<object, MouseButtonEventArgs> handler) where T : FrameworkElement
        {
            // Each Border gets its own OnClicks wrapper, recorded under that Border's key.
            AddBorderEvent(chain, SingleClickOnBorder, itemBorder => OnClicks(itemBorder, 1, handler));
            return chain;
        }

        /// <summary>
        /// Later composites get no single-click handler; with alsoDispose the handlers already
        /// attached are removed too.
        /// </summary>
        public static T UnsubscribeMouseSingleClickOnBorderAll<T>(this T chain, bool alsoDispose) where T : FrameworkElement
        {
            // Dropping the factory only stops attachments to composites ended later; without
            // alsoDispose the handlers already attached stay, and remain recorded for
            // DisposeEventsOnAllParents.
            GetBorderEvents(chain).RemoveAll(be => be.Name == SingleClickOnBorder);
            if (alsoDispose)
            {
                DisposeSubscriptions(chain, s => s.Name == SingleClickOnBorder);
            }
            return chain;
        }

        /// <summary>
        /// A double-click handler on the item Borders, present and later, that the predicate
        /// accepts when they are added.
        /// </summary>
        public static T SubscribeMouseDoubleClickOnBorder<T>(this T chain, Action<object, MouseButtonEventArgs> handler, Func<Border, bool> predicate) where T : FrameworkElement
        {
            // Kept so that the overload taking a child can attach this same handler to one
            // composite later, such as one the predicate refused.
            chain.StoreSetting("MouseDoubleClickOnBorderHandler", handler);
            // The predicate is asked once per Border, when it is attached; a Border it refuses is
            // not asked again.
            AddBorderEvent(chain, DoubleClickOnBorder, itemBorder => predicate(itemBorder) ? OnClicks(itemBorder, 2, handler) : null);
            return chain;
        }

        /// <summary>
        /// Gives the composite that holds the child the double-click handler set on the container,
        /// unless it has it already.
        /// </summary>
        public static T SubscribeMouseDoubleClickOnBorder<T>(this T chain, FrameworkElement child) where T : FrameworkElement
        {
            Border itemBorder = (Border)child.GetBorderFromChildElement();
            Action<object, MouseButtonEventArgs> handler = chain.GetSetting<T, Action<object, MouseButtonEventArgs>>("MouseDoubleClickOnBorderHandler");
            // Checking for an existing entry under this key avoids a second attachment, which
            // would make one double click run the handler twice; when no handler was stored,
            // nothing happens.
            if (handler != null && !GetSubscriptions(chain).Any(s => s.Name == DoubleClickOnBorder && s.Key == itemBorder.GetKey()))
            {
                AddSubscription(chain, DoubleClickOnBorder, itemBorder.GetKey(), OnClicks(itemBorder, 2, handler));
            }
            return chain;
        }

        public static T UnsubscribeMouseDoubleClickOnBorderByKey<T>(this T chain, string key) where T : FrameworkElement
        {
            // Only the attached handler of that composite is disposed; the BorderEvent stays, so
            // composites ended later still get double-click handlers.
            DisposeSubscriptions(chain, s => s.Name == DoubleClickOnBorder && s.Key == key);
            return chain;
        }

        #endregion

        /// <summary>
        /// Disposes every subscription kept on this container and on each container below it,
        /// before they are taken off the screen.
        /// </summary>
        public static T DisposeEventsOnAllParents<T>(this T chain) where T : FrameworkElement
        {
            // Only recorded subscriptions are disposed; the BorderEvent factories stay in place,
            // so any composite ended after this still gets their handlers.
            chain.ActOnParentFrameworkElements(parent => DisposeSubscriptions(parent, s => true));
            return chain;
        }
    }
}
