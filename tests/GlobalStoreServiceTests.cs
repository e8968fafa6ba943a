using FasterWPFDemo;
using Xunit;
using TabControlGuids = FasterWPFDemo.GlobalStoreService.TabControlGuids;

namespace Tests
{
    /// <summary>
    /// FasterWPFDemo's per-tab stores: a tab keeps its controls there, and closing the tab
    /// (TabControlService.RemoveTabItem) clears its store by the tab's key.
    /// </summary>
    public class GlobalStoreServiceTests
    {
        [Fact]
        public void ClosingATabClearsItsStoreOnly()
        {
            GlobalStoreService.CreateGlobalStores();
            // Named, so that the compiler leaves the Action overload (a WPF parameter type) aside.
            GlobalStoreService.PutInGlobalStore(TabControlGuids.One, "MyListBox", control: "list box");
            GlobalStoreService.PutInGlobalStore(TabControlGuids.Two, "MyListBox", control: "other tab");
            Assert.Equal("list box", GlobalStoreService.GetFromGlobalStore<string>(TabControlGuids.One, "MyListBox"));

            GlobalStoreService.ClearGlobalStoreByGuid(TabControlGuids.One);

            Assert.False(GlobalStoreService.ExistsInGlobalStore(TabControlGuids.One, "MyListBox"));
            Assert.True(GlobalStoreService.ExistsInGlobalStore(TabControlGuids.Two, "MyListBox"));
        }
    }
}
