/*
 * Builds the demo's tabs and adds them to a TabControl. Each CreateTabItem method creates a
 * TabItem and loads its user control into a UserControlRegion. It wraps that region into the item
 * under the caller's tab guid, then adds the item to the TabControl with a custom header whose
 * close handler calls RemoveTabItem. Each builder pairs one GlobalStoreService.TabControlGuids
 * value with one UserControlRegionGuids value and reuses that pair for the composite key, the
 * close handler and the TabItemActions registrations. Closing a tab records its name in
 * application properties, removes it by that key and clears the global store for the same key.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FasterWPF;

namespace FasterWPFDemo
{
    /// <summary>
    /// Holds no state of its own; what these methods share lives in Application.Current.Properties
    /// and in the stores keyed by the TabControlGuids values.
    /// </summary>
    public static class TabControlService
    {
        /// <summary>
        /// Fixed region keys, one per builder: CreateTabItemN passes the N-th value both to its
        /// region's AddUserControl and to the two TabItemActions registrations. Both
        /// CreateTabItem10 overloads use Ten.
        /// </summary>
        public static class UserControlRegionGuids
        {
            /// <summary>
            /// Used by CreateTabItem1; the remaining values follow the same one-to-one pattern with
            /// builders Two through Ten.
            /// </summary>
            public static string One = "1c9276d4-42fe-4702-b081-9964de774326";
            public static string Two = "c155b1ce-f674-44d2-b226-fc8b5ca45bdf";
            public static string Three = "d69851b7-2da6-4ff2-b637-f3f0c94c3ebe";
            public static string Four = "5e7690fc-1bef-4cde-aa99-fee7d1defc82";
            public static string Five = "28434a60-e219-4d17-a734-c3c890658d60";
            public static string Six = "6c401c2b-0dc3-470a-8c8f-31325b0fef58";
            public static string Seven = "ed050f6b-15d5-4118-84a1-49202982710d";
            public static string Eight = "b0ec4438-ade2-48a2-adc1-8e77c0f411b2";
            public static string Nine = "9fb45473-f377-45d8-bd41-e97f1b1353a5";
            public static string Ten = "5515cb0d-5f37-46df-9a59-c4ee4403c8f5";
        }

        #region methods

        /// <summary>
        /// Calls the FasterWPF Initialize extension on the control; no other setup happens here.
        /// </summary>
        public static void InitTabControl(TabControl tabCtl)
        {
            tabCtl.Initialize();
        }

        /// <summary>
        /// The index is one-based, matching the CreateTabItem numbering rather than WPF's
        /// zero-based SelectedIndex.
        /// </summary>
        public static void SelectTab(TabControl tabCtl, int index)
        {
            // Shifts to zero-based, for example SelectTab(tabCtl, 3) sets SelectedIndex to 2.
            // Passing 0 gives -1, which WPF treats as no selection.
            tabCtl.SelectedIndex = index - 1;
        }


        /// <summary>
        /// Close handler body shared by every builder: o is the sender from the header's click
        /// lambda, tabItm the captured item, and tabControlGuid the same key the item was added
        /// under.
        /// </summary>
        private static void RemoveTabItem(object o, TabItem tabItm, string tabControlGuid)
        {
            // Stores "Custom" plus the item's name, for example "CustomTabItem1" for the first
            // tab. It is written before RemoveByKey, so the value is already present while that
            // removal runs.
            Application.Current.Properties["TabToBeRemoved"] = "Custom" + tabItm.Name;
            (o as TabControl).RemoveByKey(tabControlGuid);

            // Runs after the item has been removed, clearing every global store entry kept under
            // the same key that was passed to RemoveByKey.
            GlobalStoreService.ClearGlobalStoreByGuid(tabControlGuid);
        }

        /// <summary>
        /// Builds the first tab and returns it already added to tabCtl. The brushes split two ways:
        /// backgroundColor goes to the content region, the rest go to the header. tabguid0 keys the
        /// item's own composite, while TabControlGuids.One keys its place in the control and its
        /// removal.
        /// </summary>
        public static TabItem CreateTabItem1(string tabName, Brush backgroundColor, Brush tabLabelBackground,
            Brush foreground, Brush colorOfTheX, Brush tabItemUnderlineColor, string tabguid0, TabControl tabCtl,
            string userCtlGuid1)
        {
            var tabItm1 = new TabItem();
            tabItm1.Name = "TabItem1";
            // Unlike most builders, this item uses a Grid container; tab 3 uses a DockPanel and
            // the rest use the default Initialize.
            tabItm1.Initialize(containerType: ContainerType.Grid);
            // Only this Grid-based item sets composite grid dimensions; the region is added below
            // at position 0, 0.
            tabItm1.SetCompositeGridDimensions(double.NaN, double.NaN, 1, 1, double.NaN, GridUnitType.Pixel,
                double.NaN, GridUnitType.Pixel);
            // A fixed purple background, set directly rather than from the brush parameters.
            tabItm1.Background = Brushes.Purple;
            // Every builder applies the same one-pixel black item border, with NaN for the two
            // size values.
            tabItm1.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(1)).EndSettings();

            // UserControlGuid is set in the initializer, so it is already in place when
            // LoadUserControl runs on the next line.
            var tabItem1UserControl = new TabItem01()
            {
                UserControlGuid = userCtlGuid1
            };
            tabItem1UserControl.LoadUserControl();
            // One region instance per tab. The same object is wrapped into the item and handed to
            // both TabItemActions calls, so those actions work on the region that is on screen.
            var userControlRegion = new UserControlRegion(backgroundColor);
            var regionGuid = UserControlRegionGuids.One;
            // The control is registered in the region under UserControlRegionGuids.One, the same
            // key later given to TabItemActions.
            userControlRegion.AddUserControl(tabItem1UserControl, regionGuid);
            // The composite must be closed with EndComposite before the item is placed into the
            // TabControl's own composite below.
            tabItm1.BeginComposite<TabItem>(tabguid0)
                .AddExisting<Border, TabItem>(0, 0, userControlRegion)
                .EndComposite<TabItem, TabItemArgs>(null);
            // The header's close lambda captures tabItm1 and the same TabControlGuids.One key used
            // here, so closing the tab removes exactly the entry this call adds.
            tabCtl.BeginComposite<TabControl>(GlobalStoreService.TabControlGuids.One)
                .AddCustomTabItem(0, 0,
                    tabCtl.NewTabHeader(foreground, tabLabelBackground, colorOfTheX, tabItemUnderlineColor, tabName,
                        false, (o, e) => { RemoveTabItem(o, tabItm1, GlobalStoreService.TabControlGuids.One); }), tabItm1)
                .EndComposite<TabControl, TabControlArgs>(null);
            // Registers a named add action, "TabItem1AddUserControl", bound to this control
            // instance, its region and the region key.
            TabItemActions.AddUserControl<TabItem01>(GlobalStoreService.TabControlGuids.One, userCtlGuid1,
                "TabItem1AddUserControl", tabItem1UserControl, userControlRegion, regionGuid);
            // The matching remove action shares the tab key, user control guid, control, region
            // and region key with the add action above; only the name differs.
            TabItemActions.RemoveUserControl<TabItem01>(GlobalStoreService.TabControlGuids.One, userCtlGuid1,
                "TabItem1RemoveUserControl", tabItem1UserControl, userControlRegion, regionGuid);

            // The returned item is already hosted in tabCtl, so callers need not add it again.
            return tabItm1;
        }


        /// <summary>
        /// Same flow as CreateTabItem1, but the item keeps the default container and sets no
        /// background or grid dimensions. tabguid1 and TabControlGuids.Two are the keys here.
        /// </summary>
        public static TabItem CreateTabItem2(string tabName, Brush backgroundColor, Brush tabLabelBackground,
            Brush foreground, Brush colorOfTheX, Brush tabItemUnderlineColor, string tabguid1, TabControl tabCtl,
            string userCtlGuid2)
        {
            var tabItm2 = new TabItem();
            tabItm2.Name = "TabItem2";
            // No container type is given, so the item gets whatever default Initialize provides.
            tabItm2.Initialize();
            tabItm2.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(1)).EndSettings();

            var tabItem2UserControl = new TabItem02()
            {
                UserControlGuid = userCtlGuid2
            };
            tabItem2UserControl.LoadUserControl();
            var userControlRegion = new UserControlRegion(backgroundColor);
            // The region key must stay distinct per tab; it is reused in both registrations below.
            var regionGuid = UserControlRegionGuids.Two;
            userControlRegion.AddUserControl(tabItem2UserControl, regionGuid);
            tabItm2.BeginComposite<TabItem>(tabguid1)
                .AddExisting<Border, TabItem>(0, 0, userControlRegion)
                .EndComposite<TabItem, TabItemArgs>(null);
            // Keyed by TabControlGuids.Two, the key the close lambda also passes to RemoveTabItem.
            tabCtl.BeginComposite<TabControl>(GlobalStoreService.TabControlGuids.Two)
                .AddCustomTabItem(0, 0,
                    tabCtl.NewTabHeader(foreground, tabLabelBackground, colorOfTheX, tabItemUnderlineColor, tabName,
                        false, (o, e) => { RemoveTabItem(o, tabItm2, GlobalStoreService.TabControlGuids.Two); }), tabItm2)
                .EndComposite<TabControl, TabControlArgs>(null);
            // Action names embed the tab number, for example "TabItem2AddUserControl", so each
            // tab's actions carry their own names.
            TabItemActions.AddUserControl<TabItem02>(GlobalStoreService.TabControlGuids.Two, userCtlGuid2,
                "TabItem2AddUserControl", tabItem2UserControl, userControlRegion, regionGuid);
            TabItemActions.RemoveUserControl<TabItem02>(GlobalStoreService.TabControlGuids.Two, userCtlGuid2,
                "TabItem2RemoveUserControl", tabItem2UserControl, userControlRegion, regionGuid);

            return tabItm2;
        }

        /// <summary>
        /// Same flow as the others, but the content sits in a DockPanel container.
        /// </summary>
        public static TabItem CreateTabItem3(string tabName, Brush backgroundColor, Brush tabLabelBackground,
            Brush foreground, Brush colorOfTheX, Brush tabItemUnderlineColor, string tabguid2, TabControl tabCtl,
            string userCtlGuid3)
        {
            var tabItm3 = new TabItem();
            tabItm3.Name = "TabItem3";
            // DockPanel container, set up in the next line so that its single child fills the tab.
            tabItm3.Initialize(containerType: ContainerType.DockPanel);
            // With LastChildFill true, the last child added, here the region wrapped in by
            // AddExisting, takes all remaining space.
            tabItm3.SetCompositeDockPanelLastChildFill(true);
            tabItm3.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(1)).EndSettings();

            var tabItem3UserControl = new TabItem03()
            {
                UserControlGuid = userCtlGuid3
            };
            tabItem3UserControl.LoadUserControl();
            var userControlRegion = new UserControlRegion(backgroundColor);
            var regionGuid = UserControlRegionGuids.Three;
            userControlRegion.AddUserControl(tabItem3UserControl, regionGuid);
            tabItm3.BeginComposite<TabItem>(tabguid2)
                .AddExisting<Border, TabItem>(0, 0, userControlRegion)
                .EndComposite<TabItem, TabItemArgs>(null);
            // Keyed by TabControlGuids.Three both here and inside the close lambda.
            tabCtl.BeginComposite<TabControl>(GlobalStoreService.TabControlGuids.Three)
                .AddCustomTabItem(0, 0,
                    tabCtl.NewTabHeader(foreground, tabLabelBackground, colorOfTheX, tabItemUnderlineColor, tabName,
                        false, (o, e) => { RemoveTabItem(o, tabItm3, GlobalStoreService.TabControlGuids.Three); }), tabItm3)
                .EndComposite<TabControl, TabControlArgs>(null);
            // Add and remove registrations come after the item is in the control, by which point
            // both region and control are fully set up.
            TabItemActions.AddUserControl<TabItem03>(GlobalStoreService.TabControlGuids.Three, userCtlGuid3,
                "TabItem3AddUserControl", tabItem3UserControl, userControlRegion, regionGuid);
            TabItemActions.RemoveUserControl<TabItem03>(GlobalStoreService.TabControlGuids.Three, userCtlGuid3,
                "TabItem3RemoveUserControl", tabItem3UserControl, userControlRegion, regionGuid);

            return tabItm3;
        }

        /// <summary>
        /// Fourth tab: default container, region key Four, tab key TabControlGuids.Four.
        /// </summary>
        public static TabItem CreateTabItem4(string tabName, Brush backgroundColor, Brush tabLabelBackground,
            Brush foreground, Brush colorOfTheX, Brush tabItemUnderlineColor, string tabguid3, TabControl tabCtl,
            string userCtlGuid4)
        {
            var tabItm4 = new TabItem();
            tabItm4.Name = "TabItem4";
            tabItm4.Initialize();
            tabItm4.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(1)).EndSettings();

            var tabItem4UserControl = new TabItem04()
            {
                UserControlGuid = userCtlGuid4
            };
            tabItem4UserControl.LoadUserControl();
            var userControlRegion = new UserControlRegion(backgroundColor);
            var regionGuid = UserControlRegionGuids.Four;
            userControlRegion.AddUserControl(tabItem4UserControl, regionGuid);
            // tabguid3 keys this item's composite; the parameter numbering runs one below the tab
            // number.
            tabItm4.BeginComposite<TabItem>(tabguid3)
                .AddExisting<Border, TabItem>(0, 0, userControlRegion)
                .EndComposite<TabItem, TabItemArgs>(null);

            // The close lambda calls RemoveTabItem with TabControlGuids.Four, the key used for
            // this composite.
            tabCtl.BeginComposite<TabControl>(GlobalStoreService.TabControlGuids.Four)
                .AddCustomTabItem(0, 0,
                    tabCtl.NewTabHeader(foreground, tabLabelBackground, colorOfTheX, tabItemUnderlineColor, tabName,
                        false, (o, e) => { RemoveTabItem(o, tabItm4, GlobalStoreService.TabControlGuids.Four); }), tabItm4)
                .EndComposite<TabControl, TabControlArgs>(null);
            // Add action named "TabItem4AddUserControl", tied to this tab's control, region and
            // region key.
            TabItemActions.AddUserControl<TabItem04>(GlobalStoreService.TabControlGuids.Four, userCtlGuid4,
                "TabItem4AddUserControl", tabItem4UserControl, userControlRegion, regionGuid);
            TabItemActions.RemoveUserControl<TabItem04>(GlobalStoreService.TabControlGuids.Four, userCtlGuid4,
                "TabItem4RemoveUserControl", tabItem4UserControl, userControlRegion, regionGuid);

            return tabItm4;
        }

        /// <summary>
        /// Fifth tab; the only builder whose close handler does extra cleanup before the shared
        /// removal.
        /// </summary>
        public static TabItem CreateTabItem5(string tabName, Brush backgroundColor, Brush tabLabelBackground,
            Brush foreground, Brush colorOfTheX, Brush tabItemUnderlineColor, string tabguid4, TabControl tabCtl,
            string userCtlGuid5)
        {
            var tabItm5 = new TabItem();
            tabItm5.Name = "TabItem5";
            tabItm5.Initialize();
            tabItm5.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(1)).EndSettings();

            var tabItem5UserControl = new TabItem05()
            {
                UserControlGuid = userCtlGuid5
            };
            // The control's guid is already set by the initializer above when it loads.
            tabItem5UserControl.LoadUserControl();
            var userControlRegion = new UserControlRegion(backgroundColor);
            var regionGuid = UserControlRegionGuids.Five;
            userControlRegion.AddUserControl(tabItem5UserControl, regionGuid);
            tabItm5.BeginComposite<TabItem>(tabguid4)
                .AddExisting<Border, TabItem>(0, 0, userControlRegion)
                .EndComposite<TabItem, TabItemArgs>(null);
            // Keyed by TabControlGuids.Five, matching the key in the close lambda.
            tabCtl.BeginComposite<TabControl>(GlobalStoreService.TabControlGuids.Five)
                .AddCustomTabItem(0, 0,
                    tabCtl.NewTabHeader(foreground, tabLabelBackground, colorOfTheX, tabItemUnderlineColor, tabName,
                        false, (o, e) =>
                        {
                            // The control's WinForms host is disposed first, while the tab is
                            // still in the control; RemoveTabItem then removes the tab and clears
                            // the store.
                            tabItem5UserControl.DisposeWinFormHost();
                            RemoveTabItem(o, tabItm5, GlobalStoreService.TabControlGuids.Five);
                        }), tabItm5)
                .EndComposite<TabControl, TabControlArgs>(null);
            // Registered after the header, so the close lambda and these actions all refer to the
            // same tabItem5UserControl instance.
            TabItemActions.AddUserControl<TabItem05>(GlobalStoreService.TabControlGuids.Five, userCtlGuid5,
                "TabItem5AddUserControl", tabItem5UserControl, userControlRegion, regionGuid);
            TabItemActions.RemoveUserControl<TabItem05>(GlobalStoreService.TabControlGuids.Five, userCtlGuid5,
                "TabItem5RemoveUserControl", tabItem5UserControl, userControlRegion, regionGuid);

            return tabItm5;
        }

        /// <summary>
        /// Sixth tab: default container, region key Six, tab key TabControlGuids.Six.
        /// </summary>
        public static TabItem CreateTabItem6(string tabName, Brush backgroundColor, Brush tabLabelBackground,
            Brush foreground, Brush colorOfTheX, Brush tabItemUnderlineColor, string tabguid5, TabControl tabCtl,
            string userCtlGuid6)
        {
            var tabItm6 = new TabItem();
            tabItm6.Name = "TabItem6";
            tabItm6.Initialize();
            tabItm6.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(1)).EndSettings();

            var tabItem6UserControl = new TabItem06()
            {
                UserControlGuid = userCtlGuid6
            };
            tabItem6UserControl.LoadUserControl();
            var userControlRegion = new UserControlRegion(backgroundColor);
            var regionGuid = UserControlRegionGuids.Six;
            userControlRegion.AddUserControl(tabItem6UserControl, regionGuid);
            // tabguid5 keys the item's composite; TabControlGuids.Six keys its entry in the
            // control below.
            tabItm6.BeginComposite<TabItem>(tabguid5)
                .AddExisting<Border, TabItem>(0, 0, userControlRegion)
                .EndComposite<TabItem, TabItemArgs>(null);
            // The close lambda captures tabItm6 and removes it under TabControlGuids.Six.
            tabCtl.BeginComposite<TabControl>(GlobalStoreService.TabControlGuids.Six)
                .AddCustomTabItem(0, 0,
                    tabCtl.NewTabHeader(foreground, tabLabelBackground, colorOfTheX, tabItemUnderlineColor, tabName,
                        false, (o, e) => { RemoveTabItem(o, tabItm6, GlobalStoreService.TabControlGuids.Six); }), tabItm6)
                .EndComposite<TabControl, TabControlArgs>(null);
            TabItemActions.AddUserControl<TabItem06>(GlobalStoreService.TabControlGuids.Six, userCtlGuid6,
                "TabItem6AddUserControl", tabItem6UserControl, userControlRegion, regionGuid);
            // Remove action "TabItem6RemoveUserControl", sharing every argument except its name
            // with the add action above.
            TabItemActions.RemoveUserControl<TabItem06>(GlobalStoreService.TabControlGuids.Six, userCtlGuid6,
                "TabItem6RemoveUserControl", tabItem6UserControl, userControlRegion, regionGuid);

            return tabItm6;
        }

        /// <summary>
        /// Seventh tab: default container, region key Seven, tab key TabControlGuids.Seven.
        /// </summary>
        public static TabItem CreateTabItem7(string tabName, Brush backgroundColor, Brush tabLabelBackground,
            Brush foreground, Brush colorOfTheX, Brush tabItemUnderlineColor, string tabguid6, TabControl tabCtl,
            string userCtlGuid7)
        {
            var tabItm7 = new TabItem();
            tabItm7.Name = "TabItem7";
            tabItm7.Initialize();
            tabItm7.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(1)).EndSettings();

            var tabItem7UserControl = new TabItem07()
            {
                UserControlGuid = userCtlGuid7
            };
            tabItem7UserControl.LoadUserControl();
            var userControlRegion = new UserControlRegion(backgroundColor);
            var regionGuid = UserControlRegionGuids.Seven;
            // The control is placed in the region under UserControlRegionGuids.Seven before the
            // region is wrapped into the item.
            userControlRegion.AddUserControl(tabItem7UserControl, regionGuid);
            tabItm7.BeginComposite<TabItem>(tabguid6)
                .AddExisting<Border, TabItem>(0, 0, userControlRegion)
                .EndComposite<TabItem, TabItemArgs>(null);

            // The close lambda removes tabItm7 with TabControlGuids.Seven, the key used for this
            // composite.
            tabCtl.BeginComposite<TabControl>(GlobalStoreService.TabControlGuids.Seven)
                .AddCustomTabItem(0, 0,
                    tabCtl.NewTabHeader(foreground, tabLabelBackground, colorOfTheX, tabItemUnderlineColor, tabName,
                        false, (o, e) => { RemoveTabItem(o, tabItm7, GlobalStoreService.TabControlGuids.Seven); }), tabItm7)
                .EndComposite<TabControl, TabControlArgs>(null);
            // Both registrations pass the same region and region key that were used to fill the
            // region above.
            TabItemActions.AddUserControl<TabItem07>(GlobalStoreService.TabControlGuids.Seven, userCtlGuid7,
                "TabItem7AddUserControl", tabItem7UserControl, userControlRegion, regionGuid);
            TabItemActions.RemoveUserControl<TabItem07>(GlobalStoreService.TabControlGuids.Seven, userCtlGuid7,
                "TabItem7RemoveUserControl", tabItem7UserControl, userControlRegion, regionGuid);

            return tabItm7;
        }

        /// <summary>
        /// Eighth tab: default container, region key Eight, tab key TabControlGuids.Eight.
        /// </summary>
        public static TabItem CreateTabItem8(string tabName, Brush backgroundColor, Brush tabLabelBackground,
            Brush foreground, Brush colorOfTheX, Brush tabItemUnderlineColor, string tabguid7, TabControl tabCtl,
            string userCtlGuid8)
        {
            var tabItm8 = new TabItem();
            tabItm8.Name = "TabItem8";
            tabItm8.Initialize();
            tabItm8.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(1)).EndSettings();

            var tabItem8UserControl = new TabItem08()
            {
                UserControlGuid = userCtlGuid8
            };
            tabItem8UserControl.LoadUserControl();
            var userControlRegion = new UserControlRegion(backgroundColor);
            var regionGuid = UserControlRegionGuids.Eight;
            userControlRegion.AddUserControl(tabItem8UserControl, regionGuid);
            // tabguid7 keys the item's composite, one below the tab number like the other
            // builders.
            tabItm8.BeginComposite<TabItem>(tabguid7)
                .AddExisting<Border, TabItem>(0, 0, userControlRegion)
                .EndComposite<TabItem, TabItemArgs>(null);
            // The close lambda passes TabControlGuids.Eight, so RemoveTabItem clears the store
            // under this tab's key.
            tabCtl.BeginComposite<TabControl>(GlobalStoreService.TabControlGuids.Eight)
                .AddCustomTabItem(0, 0,
                    tabCtl.NewTabHeader(foreground, tabLabelBackground, colorOfTheX, tabItemUnderlineColor, tabName,
                        false, (o, e) => { RemoveTabItem(o, tabItm8, GlobalStoreService.TabControlGuids.Eight); }), tabItm8)
                .EndComposite<TabControl, TabControlArgs>(null);
            // Add action "TabItem8AddUserControl" for this tab's control, region and region key.
            TabItemActions.AddUserControl<TabItem08>(GlobalStoreService.TabControlGuids.Eight, userCtlGuid8,
                "TabItem8AddUserControl", tabItem8UserControl, userControlRegion, regionGuid);
            TabItemActions.RemoveUserControl<TabItem08>(GlobalStoreService.TabControlGuids.Eight, userCtlGuid8,
                "TabItem8RemoveUserControl", tabItem8UserControl, userControlRegion, regionGuid);

            return tabItm8;
        }

        /// <summary>
        /// Ninth tab: default container, region key Nine, tab key TabControlGuids.Nine.
        /// </summary>
        public static TabItem CreateTabItem9(string tabName, Brush backgroundColor, Brush tabLabelBackground,
            Brush foreground, Brush colorOfTheX, Brush tabItemUnderlineColor, string tabguid8, TabControl tabCtl,
            string userCtlGuid9)
        {
            var tabItm9 = new TabItem();
            tabItm9.Name = "TabItem9";
            tabItm9.Initialize();
            tabItm9.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(1)).EndSettings();

            var tabItem9UserControl = new TabItem09()
            {
                UserControlGuid = userCtlGuid9
            };
            tabItem9UserControl.LoadUserControl();
            var userControlRegion = new UserControlRegion(backgroundColor);
            var regionGuid = UserControlRegionGuids.Nine;
            // The control is registered in the region under UserControlRegionGuids.Nine.
            userControlRegion.AddUserControl(tabItem9UserControl, regionGuid);
            tabItm9.BeginComposite<TabItem>(tabguid8)
                .AddExisting<Border, TabItem>(0, 0, userControlRegion)
                .EndComposite<TabItem, TabItemArgs>(null);
            // The close lambda removes tabItm9 under TabControlGuids.Nine.
            tabCtl.BeginComposite<TabControl>(GlobalStoreService.TabControlGuids.Nine)
                .AddCustomTabItem(0, 0,
                    tabCtl.NewTabHeader(foreground, tabLabelBackground, colorOfTheX, tabItemUnderlineColor, tabName,
                        false, (o, e) => { RemoveTabItem(o, tabItm9, GlobalStoreService.TabControlGuids.Nine); }), tabItm9)
                .EndComposite<TabControl, TabControlArgs>(null);
            // The add and remove registrations differ only in their action names.
            TabItemActions.AddUserControl<TabItem09>(GlobalStoreService.TabControlGuids.Nine, userCtlGuid9,
                "TabItem9AddUserControl", tabItem9UserControl, userControlRegion, regionGuid);
            TabItemActions.RemoveUserControl<TabItem09>(GlobalStoreService.TabControlGuids.Nine, userCtlGuid9,
                "TabItem9RemoveUserControl", tabItem9UserControl, userControlRegion, regionGuid);

            return tabItm9;
        }


        /// <summary>
        /// Tenth tab, built the same way as tabs 2 and 4 to 9. The overload below adds template
        /// colours to this same flow.
        /// </summary>
        public static TabItem CreateTabItem10(string tabName, Brush backgroundColor, Brush tabLabelBackground,
            Brush foreground, Brush colorOfTheX, Brush tabItemUnderlineColor, string tabguid9, TabControl tabCtl,
            string userCtlGuid10)
        {
            var tabItm10 = new TabItem();
            tabItm10.Name = "TabItem10";
            tabItm10.Initialize();
            tabItm10.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(1)).EndSettings();

            var tabItem10UserControl = new TabItem10()
            {
                UserControlGuid = userCtlGuid10
            };
            tabItem10UserControl.LoadUserControl();
            var userControlRegion = new UserControlRegion(backgroundColor);
            var regionGuid = UserControlRegionGuids.Ten;
            userControlRegion.AddUserControl(tabItem10UserControl, regionGuid);
            // tabguid9 keys the item's composite; TabControlGuids.Ten keys its entry in the
            // control.
            tabItm10.BeginComposite<TabItem>(tabguid9)
                .AddExisting<Border, TabItem>(0, 0, userControlRegion)
                .EndComposite<TabItem, TabItemArgs>(null);
            // The close lambda removes tabItm10 under TabControlGuids.Ten.
            tabCtl.BeginComposite<TabControl>(GlobalStoreService.TabControlGuids.Ten)
                .AddCustomTabItem(0, 0,
                    tabCtl.NewTabHeader(foreground, tabLabelBackground, colorOfTheX, tabItemUnderlineColor, tabName,
                        false, (o, e) => { RemoveTabItem(o, tabItm10, GlobalStoreService.TabControlGuids.Ten); }), tabItm10)
                .EndComposite<TabControl, TabControlArgs>(null);
            // Registers "TabItem10AddUserControl"; the overload below registers the same action
            // name and keys.
            TabItemActions.AddUserControl<TabItem10>(GlobalStoreService.TabControlGuids.Ten, userCtlGuid10,
                "TabItem10AddUserControl", tabItem10UserControl, userControlRegion, regionGuid);
            TabItemActions.RemoveUserControl<TabItem10>(GlobalStoreService.TabControlGuids.Ten, userCtlGuid10,
                "TabItem10RemoveUserControl", tabItem10UserControl, userControlRegion, regionGuid);

            return tabItm10;
        }
        
        /// <summary>
        /// Same tenth tab, plus seven colour strings for the item's template. Both overloads name
        /// the item "TabItem10" and share TabControlGuids.Ten, region key Ten and the action names.
        /// </summary>
        public static TabItem CreateTabItem10(string tabName, Brush backgroundColor, Brush tabLabelBackground,
            Brush foreground, Brush colorOfTheX, Brush tabItemUnderlineColor, string tabguid9, TabControl tabCtl,
            string userCtlGuid10, string tabBorderBrush, string tabBackgroundColor,
            string tabMouseOverBorderBrush, string tabMouseOverColor,
            string tabItemSelectedBackground, string tabItemDisabledBackground, string tabItemDisabledBorderBrush)
        {
            var tabItm10 = new TabItem();
            tabItm10.Name = "TabItem10";
            tabItm10.Initialize();
            tabItm10.BeginSettings().SetItemBorderSettings(double.NaN, double.NaN, Brushes.Black, new Thickness(1)).EndSettings();

            var tabItem10UserControl = new TabItem10()
            {
                UserControlGuid = userCtlGuid10
            };
            tabItem10UserControl.LoadUserControl();
            // As in every builder, backgroundColor goes to the region, not to the template
            // colours.
            var userControlRegion = new UserControlRegion(backgroundColor);
            var regionGuid = UserControlRegionGuids.Ten;
            userControlRegion.AddUserControl(tabItem10UserControl, regionGuid);
            // The item's composite is finished before its Template is replaced on the next
            // statement.
            tabItm10.BeginComposite<TabItem>(tabguid9)
                .AddExisting<Border, TabItem>(0, 0, userControlRegion)
                .EndComposite<TabItem, TabItemArgs>(null);
            
            // The template is assigned after the content is in place but before the item joins the
            // control, so the item is styled when it is added.
            tabItm10.Template= tabItm10.ApplyTabItemStrategy(tabBorderBrush, tabBackgroundColor,
                tabMouseOverBorderBrush, tabMouseOverColor,
                tabItemSelectedBackground, tabItemDisabledBackground, tabItemDisabledBorderBrush);
            
            // The close lambda removes tabItm10 under TabControlGuids.Ten, like the other
            // overload.
            tabCtl.BeginComposite<TabControl>(GlobalStoreService.TabControlGuids.Ten)
                .AddCustomTabItem(0, 0,
                    tabCtl.NewTabHeader(foreground, tabLabelBackground, colorOfTheX, tabItemUnderlineColor, tabName,
                        false, (o, e) => { RemoveTabItem(o, tabItm10, GlobalStoreService.TabControlGuids.Ten); }), tabItm10)
                .EndComposite<TabControl, TabControlArgs>(null);
            // Registers "TabItem10AddUserControl" with this overload's control and region
            // instances.
            TabItemActions.AddUserControl<TabItem10>(GlobalStoreService.TabControlGuids.Ten, userCtlGuid10,
                "TabItem10AddUserControl", tabItem10UserControl, userControlRegion, regionGuid);
            TabItemActions.RemoveUserControl<TabItem10>(GlobalStoreService.TabControlGuids.Ten, userCtlGuid10,
                "TabItem10RemoveUserControl", tabItem10UserControl, userControlRegion, regionGuid);

            
            // The returned item carries the custom template and is already hosted in tabCtl.
            return tabItm10;
        }

        #endregion
    }
}
