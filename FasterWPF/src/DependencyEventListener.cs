/*
 * Relays a WPF dependency-property-changed event, found by reflection, to an ordinary ValueChanged
 * event that carries the old and new values. The listener holds one target element. SubscribeEvent
 * attaches a delegate that wraps each change in ValueChangedEventArgs. UnsubscribeEvent detaches
 * that delegate using the same EventInfo, then clears the element, the delegate and every
 * subscriber.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace FasterWPF
{
	public class ValueChangedEventArgs : EventArgs
	{
		private object _newValue;
		private object _oldValue;

		public ValueChangedEventArgs(object oldValue, object newValue)
		{
			_oldValue = oldValue;
			_newValue = newValue;
		}

		public object NewValue
		{
			get
			{
				return _newValue;
			}
		}

		public object OldValue
		{
			get
			{
				return _oldValue;
			}
		}
	}

	public class DependencyEventListener
	{

		/// <summary>
		/// Kept so UnsubscribeEvent can remove the exact delegate instance that was added, since a
		/// fresh lambda would not match it.
		/// </summary>
		private DependencyPropertyChangedEventHandler dceh;

		private FrameworkElement _targetElement;

		public event EventHandler<ValueChangedEventArgs> ValueChanged;

		public FrameworkElement SenderElement
		{
			get
			{
				return _targetElement;
			}
		}

		public DependencyEventListener(FrameworkElement targetElement)
		{
			_targetElement = targetElement;
		}

		public void SubscribeEvent(EventInfo evInfo)
		{
			// Subscribers are read at each change, so handlers added to or removed from
			// ValueChanged after this call are honoured.
			dceh = (object o, DependencyPropertyChangedEventArgs e) =>
			{
				// Copying to a local before the null check means a concurrent clear of
				// ValueChanged cannot null it between the check and the call.
				EventHandler<ValueChangedEventArgs> handler = ValueChanged;
				if (handler != null)
				{
					handler(o, new ValueChangedEventArgs(e.OldValue, e.NewValue));
				}
			};
			// evInfo must be an event on the target's type whose handler type is
			// DependencyPropertyChangedEventHandler, or reflection throws here.
			evInfo.AddEventHandler(_targetElement, dceh);
		}

		public void UnsubscribeEvent(EventInfo evInfo)
		{
			// Removal needs both _targetElement and dceh, so it must run before they are cleared
			// below.
			evInfo.RemoveEventHandler(_targetElement, dceh);
			dceh = null;
			_targetElement = null;
			ValueChanged = null;
		}
	}
}
