using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace FasterWPF
{
    /// <summary>
    /// Strategy stored under the setting "IParent" of every container: it attaches the finished
    /// item Borders to the concrete container (Children, Items, Child, Content, ToolBars) and
    /// detaches them again.
    /// </summary>
    public interface IParent
    {
        object Add<T>(object chain, string key, T args, Border itemToAdd);
        void Remove(object chain, string key, Border itemToRemove);
        Dictionary<string, object> RetrieveDictionary(object chain);
        List<Border> RetrieveCollection(object chain);
        void SetSelected(object chain, Border itemToSetAsSelected);
    }

    /// <summary>
    /// Optional strategy of a container whose items can be re-ordered by the text of their cells.
    /// </summary>
    public interface ICanSort
    {
        void ClearCollection(object chain);
        void BeforeSortCollection<T>(object chain, object args, int row, int column, CommonExt.SortOrder sortOrder, CommonExt.SortControlType sortControlType) where T : FrameworkElement;
        void BeforeSortCollection1Then2<T>(object chain, object args, int row, int column, int row2, int column2, CommonExt.SortOrder sortOrder, CommonExt.SortOrder sortOrder2, CommonExt.SortControlType sortControlType) where T : FrameworkElement;
        void AfterSortCollection<T>(object chain) where T : FrameworkElement;
    }

    /// <summary>
    /// The composite builder of one container: it makes the inner container that its ContainerType
    /// names, places each child at its row and column, and forgets removed item Borders so that the
    /// lookup dictionaries keep matching what is shown.
    /// </summary>
    public interface IComposite
    {
        FrameworkElement CreateContainer();
        void PlaceChild(FrameworkElement container, FrameworkElement child, int row, int column);
        void ApplyGridSettings(FrameworkElement container, GridSettings gridSettings);
        void RemoveFromChain(Border itemToRemove);
    }
}
