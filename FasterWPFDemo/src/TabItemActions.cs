/*
 * Builds click handlers that add or remove a user control in a tab item's region, storing each in
 * the global store under a tab control id and store name. When run, a handler calls
 * DisposeEventsOnAllParents on the given control and removes the region entry if a composite
 * matches the user control id. It then calls the "ResizeCorrectly" entry of the application
 * properties, which must already hold an Action<object, RoutedEventArgs>.
 */
using FasterWPF;
using FasterWPF.Selectors;
using FasterWPFDemo.UserControls;
using System;
using System.Windows.Controls;

namespace FasterWPFDemo
{
    public static class TabItemActions
    {
        public static void RemoveUserControl<T>(string tabControlGuid, string userCtlGuid, string storeName, T tabItemUserControl, UserControlRegion tabItemRegion, string tabItemRegionkey) where T : UserControl
        {
            GlobalStoreService.PutInGlobalStore(tabControlGuid, storeName, (o, ev) =>
            {
                System.Windows.MessageBox.Show("I was just clicked: Remove me!");

                tabItemUserControl.DisposeEventsOnAllParents();

                Border b = null;
                // The lookup uses userCtlGuid but removal uses tabItemRegionkey, and removal only
                // happens when the lookup succeeds.
                if (tabItemRegion.TrySelectCompositeByKey(userCtlGuid, out b))
                {
                    tabItemRegion.RemoveByKey(tabItemRegionkey);
                }

                ((Action<object, System.Windows.RoutedEventArgs>)System.Windows.Application.Current.Properties["ResizeCorrectly"])(o, ev);
            });
        }

        public static string AddUserControl<T> (string tabControlGuid, string userCtlGuid, string storeName, T tabItemUserControl, UserControlRegion tabItemRegion, string tabItemRegionkey) where T: UserControl, IUserControlGuid, new()
        {
            // Drops any earlier entry under this store name before the add handler is stored.
            GlobalStoreService.RemoveFromGlobalStore(tabControlGuid, storeName);
            GlobalStoreService.PutInGlobalStore(tabControlGuid, storeName, (o, ev) =>
            {
                System.Windows.MessageBox.Show("I was just clicked: Add me!");

                // Skips disposal and removal while the region holds no composites, as on a first
                // add.
                if ((tabItemRegion.GetCompositeLookupDictionary() != null && tabItemRegion.GetCompositeLookupDictionary().Count > 0))
                {
                    tabItemUserControl.DisposeEventsOnAllParents();

                    Border b = null;
                    if(tabItemRegion.TrySelectCompositeByKey(userCtlGuid, out b))
                    {
                        tabItemRegion.RemoveByKey(tabItemRegionkey);
                    }
                }

                // A new T is built on every click and given userCtlGuid, so a later click's lookup
                // can find it.
                var uc = new T();
                uc.UserControlGuid = userCtlGuid;
                uc.LoadUserControl();
                tabItemRegion.AddUserControl(uc, tabItemRegionkey);

                ((Action<object, System.Windows.RoutedEventArgs>)System.Windows.Application.Current.Properties["ResizeCorrectly"])(o, ev);
            });

            // Returns the key unchanged, for callers that refer to the region entry later.
            return tabItemRegionkey;
        }
    }
}
