/*
 * Extension methods that fill Grid, StackPanel, WrapPanel, DockPanel and GroupBox containers with
 * many copies of one prototype element. Each copy is made by a XAML round trip in CloneElement and
 * then customised by a caller callback before it is attached. The AddComposites family wraps each
 * copy in its own composite under a fresh GUID key and returns all the keys in creation order.
 * AddChildrenInRange, AddChildrenInColumnRange and AddChildrenInRowRange put every copy into one
 * shared composite and return that composite's single key. AddLabelsAndFields pairs cloned labels
 * and text boxes inside a StackPanel placed in a GroupBox. The prototype itself is never added to
 * any container; only its clones are.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.IO;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Xml;

namespace FasterWPF.Generators
{
  /// <summary>
  /// All members are static and most are extension methods, so they are called on the container
  /// instance, for example grid.AddComposites(...) or panel.AddChildrenInRowRange(...).
  /// </summary>
  public static class Generators
  {
    /// <summary>
    /// Deep-copies an element by serialising it to a XAML string with XamlWriter.Save and parsing
    /// that text back with XamlReader.Load, so the result is a new object tree built from the text.
    /// Only what XamlWriter can write survives the trip; for example, event handlers attached in
    /// code are not carried over, so callers should attach them in constructorAction instead. The
    /// cast to T succeeds when the reloaded root has source's type.
    /// </summary>
    public static T CloneElement<T>(T source)
    {
      string Serialized = XamlWriter.Save(source);
      StringReader sr = new StringReader(Serialized);
      // XamlReader.Load is given an XmlReader built with default settings over the serialised
      // text.
      XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings());
      return (T)XamlReader.Load(xr);
    }
    /// <summary>
    /// Creates one composite for each visited cell of chain whose row lies in startRow..endRow and
    /// whose column lies in startCol..endCol, both ends inclusive. Each clone sits at (childRow,
    /// childColumn) inside its own composite, and that composite is placed at the cell. For
    /// example, a 3×3 grid with rows 1..2 and columns 0..1 yields four composites and four keys.
    /// </summary>
    public static List<string> AddComposites<T>(this Grid chain,
                                                       int childRow, int childColumn,
                                                       int startRow, int startCol, int endRow, int endCol,
                                                       T prototype, Action<T> constructorAction) where T : FrameworkElement, new()
    {
      // The loop bounds come from chain's existing row and column definitions, so they must be
      // defined before this call. A range that reaches past the defined grid adds nothing for the
      // missing cells.
      int NumColumns = chain.ColumnDefinitions.Count;
      int NumRows = chain.RowDefinitions.Count;
      var keys = new List<string>();
      // Rows form the outer loop and columns the inner one, so the keys come back grouped row by
      // row.
      IterHelpers.ApplyLoop(NumRows, (row) =>
      {
        IterHelpers.ApplyLoop(NumColumns, (col) =>
        {
          // All four bounds are inclusive. If startRow is greater than endRow, or startCol is
          // greater than endCol, no cell passes and an empty list is returned.
          if ((startRow <= row) &&
              (endRow >= row) &&
              (startCol <= col) &&
              (endCol >= col))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            // The callback runs on the copy, so its changes never reach the prototype or the other
            // copies.
            constructorAction(item);

            // A fresh GUID string names each composite. The same key is recorded in keys so the
            // caller can refer to that composite later.
            string key = Guid.NewGuid().ToString();
            keys.Add(key);
            // The composite is opened under key and receives the clone at (childRow, childColumn).
            // It is then closed with GridArgs carrying the parent cell (row, col) of chain.
            chain.BeginComposite(key).AddExisting<T, Grid>(childRow, childColumn, item).EndComposite<Grid, GridArgs>(new GridArgs(row, col));
          }
        });
      });
      return keys;
    }
    /// <summary>
    /// Works the same as the Action&lt;T&gt; Grid overload, except that compositeGridSettings is
    /// handed to EndComposite for every composite created.
    /// </summary>
    public static List<string> AddComposites<T>(this Grid chain,
                                                       int childRow, int childColumn,
                                                       int startRow, int startCol, int endRow, int endCol,
                                                       T prototype, Action<T> constructorAction, GridSettings compositeGridSettings) where T : FrameworkElement, new()
    {
      int NumColumns = chain.ColumnDefinitions.Count;
      int NumRows = chain.RowDefinitions.Count;
      var keys = new List<string>();
      IterHelpers.ApplyLoop(NumRows, (row) =>
      {
        IterHelpers.ApplyLoop(NumColumns, (col) =>
        {
          if ((startRow <= row) &&
              (endRow >= row) &&
              (startCol <= col) &&
              (endCol >= col))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(item);

            string key = Guid.NewGuid().ToString();
            keys.Add(key);
            chain.BeginComposite(key).AddExisting<T, Grid>(childRow, childColumn, item).EndComposite<Grid, GridArgs>(new GridArgs(row, col), compositeGridSettings);
          }
        });
      });
      return keys;
    }
    /// <summary>
    /// Works like the first Grid overload, but constructorAction also receives the cell's row and
    /// column, so each copy can differ by position, for example by setting its content from row and
    /// col.
    /// </summary>
    public static List<string> AddComposites<T>(this Grid chain,
                                                       int childRow, int childColumn,
                                                       int startRow, int startCol, int endRow, int endCol,
                                                       T prototype, Action<int, int, T> constructorAction) where T : FrameworkElement, new()
    {
      int NumColumns = chain.ColumnDefinitions.Count;
      int NumRows = chain.RowDefinitions.Count;
      var keys = new List<string>();
      IterHelpers.ApplyLoop(NumRows, (row) =>
      {
        IterHelpers.ApplyLoop(NumColumns, (col) =>
        {
          if ((startRow <= row) &&
              (endRow >= row) &&
              (startCol <= col) &&
              (endCol >= col))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            // Row and column are cell indices of chain, not offsets from startRow or startCol.
            // With startRow 2, the first copy is called with row 2.
            constructorAction(row, col, item);

            string key = Guid.NewGuid().ToString();
            keys.Add(key);
            chain.BeginComposite(key).AddExisting<T, Grid>(childRow, childColumn, item).EndComposite<Grid, GridArgs>(new GridArgs(row, col));
          }
        });
      });
      return keys;
    }
    /// <summary>
    /// Combines the position-aware callback with compositeGridSettings, which is passed to each
    /// EndComposite.
    /// </summary>
    public static List<string> AddComposites<T>(this Grid chain,
                                                       int childRow, int childColumn,
                                                       int startRow, int startCol, int endRow, int endCol,
                                                       T prototype, Action<int, int, T> constructorAction, GridSettings compositeGridSettings) where T : FrameworkElement, new()
    {
      int NumColumns = chain.ColumnDefinitions.Count;
      int NumRows = chain.RowDefinitions.Count;
      var keys = new List<string>();
      IterHelpers.ApplyLoop(NumRows, (row) =>
      {
        IterHelpers.ApplyLoop(NumColumns, (col) =>
        {
          if ((startRow <= row) &&
              (endRow >= row) &&
              (startCol <= col) &&
              (endCol >= col))
          {
            T item = new T();
            item = CloneElement(prototype); 
            constructorAction(row, col, item);

            string key = Guid.NewGuid().ToString();
            keys.Add(key);
            chain.BeginComposite(key).AddExisting<T, Grid>(childRow, childColumn, item).EndComposite<Grid, GridArgs>(new GridArgs(row, col), compositeGridSettings);
          }
        });
      });
      return keys;
    }
    /// <summary>
    /// Creates one keyed composite for each index i from startIndex to endIndex inclusive. For
    /// example, 2..4 gives three composites, with i = 2, 3 and 4 passed to constructorAction. The
    /// clone sits at (childRow, childColumn) inside each composite, and EndComposite receives null
    /// StackPanelArgs.
    /// </summary>
    public static List<string> AddComposites<T>(this StackPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        // Only indices inside the inclusive range produce a composite. If endIndex is below
        // startIndex, no index passes and an empty list is returned.
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          // No StackPanelArgs are supplied here, unlike the overloads that take an Orientation.
          chain.BeginComposite(key).AddExisting<T, StackPanel>(childRow, childColumn, item).EndComposite<StackPanel, StackPanelArgs>(null);
        }
      });
      return keys;
    }
    /// <summary>
    /// Works the same as the previous StackPanel overload, but every composite is closed with
    /// StackPanelArgs built from orient.
    /// </summary>
    public static List<string> AddComposites<T>(this StackPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, Orientation orient) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          // The same orient value is used for every composite in the range.
          chain.BeginComposite(key).AddExisting<T, StackPanel>(childRow, childColumn, item).EndComposite<StackPanel, StackPanelArgs>(new StackPanelArgs(orient));
        }
      });
      return keys;
    }
    /// <summary>
    /// Closes each composite with null StackPanelArgs and passes compositeGridSettings to every
    /// EndComposite.
    /// </summary>
    public static List<string> AddComposites<T>(this StackPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, GridSettings compositeGridSettings) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, StackPanel>(childRow, childColumn, item).EndComposite<StackPanel, StackPanelArgs>(null, compositeGridSettings);
        }
      });
      return keys;
    }
    /// <summary>
    /// Passes both orient, through StackPanelArgs, and compositeGridSettings to every EndComposite.
    /// </summary>
    public static List<string> AddComposites<T>(this StackPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, Orientation orient, GridSettings compositeGridSettings) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, StackPanel>(childRow, childColumn, item).EndComposite<StackPanel, StackPanelArgs>(new StackPanelArgs(orient), compositeGridSettings);
        }
      });
      return keys;
    }

    /// <summary>
    /// WrapPanel counterpart of the StackPanel overloads: one keyed composite per index in
    /// startIndex..endIndex, each closed with null WrapPanelArgs. Keys are returned in creation
    /// order.
    /// </summary>
    public static List<string> AddComposites<T>(this WrapPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, WrapPanel>(childRow, childColumn, item).EndComposite<WrapPanel, WrapPanelArgs>(null);
        }
      });
      return keys;
    }
    /// <summary>
    /// Closes every composite with WrapPanelArgs built from the same orient.
    /// </summary>
    public static List<string> AddComposites<T>(this WrapPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, Orientation orient) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, WrapPanel>(childRow, childColumn, item).EndComposite<WrapPanel, WrapPanelArgs>(new WrapPanelArgs(orient));
        }
      });
      return keys;
    }
    /// <summary>
    /// Closes each composite with null WrapPanelArgs and passes compositeGridSettings to each
    /// EndComposite.
    /// </summary>
    public static List<string> AddComposites<T>(this WrapPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, GridSettings compositeGridSettings) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, WrapPanel>(childRow, childColumn, item).EndComposite<WrapPanel, WrapPanelArgs>(null, compositeGridSettings);
        }
      });
      return keys;
    }
    /// <summary>
    /// Passes both WrapPanelArgs built from orient and compositeGridSettings to each EndComposite.
    /// </summary>
    public static List<string> AddComposites<T>(this WrapPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, Orientation orient, GridSettings compositeGridSettings) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, WrapPanel>(childRow, childColumn, item).EndComposite<WrapPanel, WrapPanelArgs>(new WrapPanelArgs(orient),  compositeGridSettings);
        }
      });
      return keys;
    }
    /// <summary>
    /// DockPanel counterpart: one keyed composite per index in startIndex..endIndex inclusive, each
    /// closed with null DockArgs, so no dock side is given by this overload.
    /// </summary>
    public static List<string> AddComposites<T>(this DockPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, DockPanel>(childRow, childColumn, item).EndComposite<DockPanel, DockArgs>(null);
        }
      });
      return keys;
    }
    /// <summary>
    /// Here constructorAction is a Func that both customises the clone and returns the Dock side
    /// for that item, so items can be docked to different sides. For example, it could return
    /// Dock.Top for even i and Dock.Left for odd i.
    /// </summary>
    public static List<string> AddComposites<T>(this DockPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Func<int, T, Dock> constructorAction) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          // The returned side is used only for this item's DockArgs. It is read after the callback
          // has finished customising the clone.
          Dock side = constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, DockPanel>(childRow, childColumn, item).EndComposite<DockPanel, DockArgs>(new DockArgs(side));
        }
      });
      return keys;
    }
    /// <summary>
    /// Every composite is closed with DockArgs for the same fixed dock side.
    /// </summary>
    public static List<string> AddComposites<T>(this DockPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, Dock dock) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, DockPanel>(childRow, childColumn, item).EndComposite<DockPanel, DockArgs>(new DockArgs(dock));
        }
      });
      return keys;
    }
    /// <summary>
    /// Closes each composite with null DockArgs and passes compositeGridSettings to every
    /// EndComposite.
    /// </summary>
    public static List<string> AddComposites<T>(this DockPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, GridSettings compositeGridSettings) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, DockPanel>(childRow, childColumn, item).EndComposite<DockPanel, DockArgs>(null, compositeGridSettings);
        }
      });
      return keys;
    }
    /// <summary>
    /// The per-item dock side comes from the Func's return value, and compositeGridSettings goes to
    /// every EndComposite.
    /// </summary>
    public static List<string> AddComposites<T>(this DockPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Func<int, T, Dock> constructorAction, GridSettings compositeGridSettings) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          Dock side = constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, DockPanel>(childRow, childColumn, item).EndComposite<DockPanel, DockArgs>(new DockArgs(side), compositeGridSettings);
        }
      });
      return keys;
    }
    /// <summary>
    /// One fixed dock side plus compositeGridSettings is applied to every composite.
    /// </summary>
    public static List<string> AddComposites<T>(this DockPanel chain, int childRow, int childColumn, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, Dock dock, GridSettings compositeGridSettings) where T : FrameworkElement,
      new()
    {
      var keys = new List<string>();
      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          T item = new T();
          item = CloneElement(prototype); // gets deep-copy of input
          constructorAction(i, item);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          chain.BeginComposite(key).AddExisting<T, DockPanel>(childRow, childColumn, item).EndComposite<DockPanel, DockArgs>(new DockArgs(dock), compositeGridSettings);
        }
      });
      return keys;
    }
    /// <summary>
    /// Builds a label-and-text-box form inside chain. A new StackPanel is placed in the GroupBox
    /// first; then, for each index from startIndex to endIndex inclusive, a cloned Label and a
    /// cloned TextBox are added to it as one keyed composite. The keys of those pair composites are
    /// returned, not a key for the GroupBox composite.
    /// </summary>
    public static List<string> AddLabelsAndFields(this GroupBox chain, List<string> labels, int childRow, int startIndex, int endIndex, double rowHeightInPixels,
                                                  Label prototype, Action<int, Label> constructorAction,
                                                  TextBox prototype2, Action<int, TextBox> constructorAction2)
    {
      // The counter indexes labels from zero regardless of startIndex. With startIndex 3 and
      // endIndex 5, labels[0], labels[1] and labels[2] are used while i = 3, 4 and 5 reach the
      // callbacks. labels therefore needs at least endIndex - startIndex + 1 entries, or the
      // indexer throws ArgumentOutOfRangeException.
      int counter = 0;
      var keys = new List<string>();
      // The inner StackPanel is initialised and given its composite grid dimensions before any
      // pair is added to it. The call passes counts 1 and 2, a 0.50 star value and a pixel height
      // of rowHeightInPixels.
      StackPanel inside = new StackPanel();
      inside.Initialize();
      inside.SetCompositeGridDimensions(1, 2, 0.50, GridUnitType.Star,
                                        rowHeightInPixels, GridUnitType.Pixel);
      // The inner panel is attached to the GroupBox at (0, 0) without a key and without
      // GroupBoxArgs. It is filled afterwards, through the same reference.
      chain.BeginComposite().
            AddExisting<StackPanel, GroupBox>(0, 0, inside).
            EndComposite<GroupBox, GroupBoxArgs>(null); // no args

      IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
      {
        if ((startIndex <= i) && (endIndex >= i))
        {
          Label label = new Label();
          label = CloneElement(prototype);
          // Content is set from labels before constructorAction runs, so the callback can still
          // override the text.
          label.Content = labels[counter];
          constructorAction(i, label);

          TextBox textbox = new TextBox();
          textbox = CloneElement(prototype2);
          constructorAction2(i, textbox);

          string key = Guid.NewGuid().ToString();
          keys.Add(key);
          // Each pair shares one composite: the label goes at (0, 0) and the text box at (0, 1).
          // The composite is closed with null StackPanelArgs.
          inside.BeginComposite(key).
                 AddExisting<Label, StackPanel>(0, 0, label).
                 AddExisting<TextBox, StackPanel>(0, 1, textbox).
                 EndComposite<StackPanel, StackPanelArgs>(null);
          // The counter advances only when a pair is actually added, which keeps it aligned with
          // the next unused label.
          counter++;
        }
      });
      // Keys are in the same order as the labels used.
      return keys;
    }
    /// <summary>
    /// Adds a single composite at (parentRow, parentColumn) of chain and puts one clone into it for
    /// each visited cell in the inclusive range startRow..endRow by startCol..endCol. Each clone
    /// goes at that same (row, col) inside the composite. Only the one composite key is returned.
    /// </summary>
    public static string AddChildrenInRange<T>(
      this Grid chain,
      int startRow, int startCol, int endRow, int endCol, int parentRow, int parentColumn, T prototype, Action<T> constructorAction) where T : FrameworkElement,
      new()
    {
      // The cells are bounded by the outer grid's row and column definition counts, not by the
      // dimensions of the composite being filled. A range beyond chain's definitions is therefore
      // clipped.
      int NumColumns = chain.ColumnDefinitions.Count;
      int NumRows = chain.RowDefinitions.Count;
      // One GUID names the whole composite, and it is passed to every AddExisting call so that all
      // clones land in it.
      var current = Guid.NewGuid().ToString();
      chain.AddComposite(current, new GridArgs(parentRow, parentColumn), (cc) =>
      {
        IterHelpers.ApplyLoop(NumRows, (row) =>
        {
          IterHelpers.ApplyLoop(NumColumns, (col) =>
          {
            if ((startRow <= row) &&
                (endRow >= row) &&
                (startCol <= col) &&
                (endCol >= col))
            {
              T item = new T();
              item = CloneElement(prototype); // gets deep-copy of input
              constructorAction(item);
              // The clone is placed at the same row and column indices it was selected by.
              cc.AddExisting<T, Grid>(current, row, col, item);
            }
          });
        });
      });
      return current;
    }
    /// <summary>
    /// Works the same as the Action&lt;T&gt; AddChildrenInRange, with compositeGridSettings passed
    /// when the composite is created.
    /// </summary>
    public static string AddChildrenInRange<T>(
      this Grid chain,
      int startRow, int startCol, int endRow, int endCol, int parentRow, int parentColumn, T prototype, Action<T> constructorAction, GridSettings compositeGridSettings) where T : FrameworkElement,
      new()
    {
      int NumColumns = chain.ColumnDefinitions.Count;
      int NumRows = chain.RowDefinitions.Count;
      var current = Guid.NewGuid().ToString();
      chain.AddComposite(current, new GridArgs(parentRow, parentColumn), compositeGridSettings, (cc) =>
      {
        IterHelpers.ApplyLoop(NumRows, (row) =>
        {
          IterHelpers.ApplyLoop(NumColumns, (col) =>
          {
            if ((startRow <= row) &&
                (endRow >= row) &&
                (startCol <= col) &&
                (endCol >= col))
            {
              T item = new T();
              item = CloneElement(prototype); // gets deep-copy of input
              constructorAction(item);
              cc.AddExisting<T, Grid>(current, row, col, item);
            }
          });
        });
      });
      return current;
    }
    /// <summary>
    /// The callback receives the row and column each clone will occupy, so copies can be customised
    /// by position.
    /// </summary>
    public static string AddChildrenInRange<T>(
      this Grid chain,
      int startRow, int startCol, int endRow, int endCol, int parentRow, int parentColumn, T prototype, Action<int, int, T> constructorAction) where T : FrameworkElement,
      new()
    {
      int NumColumns = chain.ColumnDefinitions.Count;
      int NumRows = chain.RowDefinitions.Count;
      var current = Guid.NewGuid().ToString();
      chain.AddComposite(current, new GridArgs(parentRow, parentColumn), (cc) =>
      {
        IterHelpers.ApplyLoop(NumRows, (row) =>
        {
          IterHelpers.ApplyLoop(NumColumns, (col) =>
          {
            if ((startRow <= row) &&
                (endRow >= row) &&
                (startCol <= col) &&
                (endCol >= col))
            {
              T item = new T();
              item = CloneElement(prototype); // gets deep-copy of input
              constructorAction(row, col, item);
              cc.AddExisting<T, Grid>(current, row, col, item);
            }
          });
        });
      });
      return current;
    }
    /// <summary>
    /// Combines the position-aware callback with compositeGridSettings for the single composite.
    /// </summary>
    public static string AddChildrenInRange<T>(
      this Grid chain,
      int startRow, int startCol, int endRow, int endCol, int parentRow, int parentColumn, T prototype, Action<int, int, T> constructorAction, GridSettings compositeGridSettings) where T : FrameworkElement,
      new()
    {
      int NumColumns = chain.ColumnDefinitions.Count;
      int NumRows = chain.RowDefinitions.Count;
      var current = Guid.NewGuid().ToString();
      chain.AddComposite(current, new GridArgs(parentRow, parentColumn), compositeGridSettings, (cc) =>
      {
        IterHelpers.ApplyLoop(NumRows, (row) =>
        {
          IterHelpers.ApplyLoop(NumColumns, (col) =>
          {
            if ((startRow <= row) &&
                (endRow >= row) &&
                (startCol <= col) &&
                (endCol >= col))
            {
              T item = new T();
              item = CloneElement(prototype); // gets deep-copy of input
              constructorAction(row, col, item);
              cc.AddExisting<T, Grid>(current, row, col, item);
            }
          });
        });
      });
      return current;
    }
    /// <summary>
    /// Adds one composite with null StackPanelArgs and fills a single row of it: each index i in
    /// startIndex..endIndex inclusive becomes the column of one clone in row childRow. For example,
    /// 0..2 with childRow 1 fills cells (1,0), (1,1) and (1,2). Returns the composite's key.
    /// </summary>
    public static string AddChildrenInColumnRange<T>(
      this StackPanel chain,
      int childRow, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<StackPanel, StackPanelArgs>(current, null, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            // i is used directly as the column inside the composite, so the composite's grid needs
            // a column for every index in the range.
            cc.AddExisting<T, StackPanel>(current, childRow, i, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// Same column-range fill, with gridCompositeSettings passed when the composite is created.
    /// </summary>
    public static string AddChildrenInColumnRange<T>(
      this StackPanel chain,
      int childRow, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, GridSettings gridCompositeSettings) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<StackPanel, StackPanelArgs>(current, null, gridCompositeSettings, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            cc.AddExisting<T, StackPanel>(current, childRow, i, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// Fills a single column of one composite: each index i in startIndex..endIndex inclusive
    /// becomes the row of one clone in column childColumn. Returns the composite's key.
    /// </summary>
    public static string AddChildrenInRowRange<T>(
    this StackPanel chain,
    int startIndex, int endIndex, int childColumn, T prototype, Action<int, T> constructorAction) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<StackPanel, StackPanelArgs>(current, null, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            // Here i is used as the row and childColumn stays fixed, the reverse of
            // AddChildrenInColumnRange.
            cc.AddExisting<T, StackPanel>(current, i, childColumn, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// Same row-range fill, with gridCompositeSettings passed when the composite is created.
    /// </summary>
    public static string AddChildrenInRowRange<T>(
    this StackPanel chain,
    int startIndex, int endIndex, int childColumn, T prototype, Action<int, T> constructorAction, GridSettings gridCompositeSettings) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<StackPanel, StackPanelArgs>(current, null, gridCompositeSettings, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            cc.AddExisting<T, StackPanel>(current, i, childColumn, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// WrapPanel version of the column-range fill: one composite with null WrapPanelArgs, and the
    /// clones placed at (childRow, i).
    /// </summary>
    public static string AddChildrenInColumnRange<T>(
      this WrapPanel chain,
      int childRow, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<WrapPanel, WrapPanelArgs>(current, null, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            cc.AddExisting<T, WrapPanel>(current, childRow, i, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// WrapPanel column-range fill, with gridCompositeSettings passed when the composite is
    /// created.
    /// </summary>
    public static string AddChildrenInColumnRange<T>(
      this WrapPanel chain,
      int childRow, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, GridSettings gridCompositeSettings) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<WrapPanel, WrapPanelArgs>(current, null, gridCompositeSettings, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            cc.AddExisting<T, WrapPanel>(current, childRow, i, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// WrapPanel version of the row-range fill: the clones are placed at (i, childColumn) inside
    /// one composite.
    /// </summary>
    public static string AddChildrenInRowRange<T>(
    this WrapPanel chain,
    int startIndex, int endIndex, int childColumn, T prototype, Action<int, T> constructorAction) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<WrapPanel, WrapPanelArgs>(current, null, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            cc.AddExisting<T, WrapPanel>(current, i, childColumn, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// WrapPanel row-range fill, with gridCompositeSettings passed when the composite is created.
    /// </summary>
    public static string AddChildrenInRowRange<T>(
    this WrapPanel chain,
    int startIndex, int endIndex, int childColumn, T prototype, Action<int, T> constructorAction, GridSettings gridCompositeSettings) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<WrapPanel, WrapPanelArgs>(current, null, gridCompositeSettings, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            cc.AddExisting<T, WrapPanel>(current, i, childColumn, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// DockPanel version of the column-range fill, with null DockArgs: the clones are placed at
    /// (childRow, i) inside one composite.
    /// </summary>
    public static string AddChildrenInColumnRange<T>(
      this DockPanel chain,
      int childRow, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<DockPanel, DockArgs>(current, null, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            cc.AddExisting<T, DockPanel>(current, childRow, i, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// DockPanel version of the row-range fill, with null DockArgs: the clones are placed at (i,
    /// childColumn).
    /// </summary>
    public static string AddChildrenInRowRange<T>(
    this DockPanel chain,
    int startIndex, int endIndex, int childColumn, T prototype, Action<int, T> constructorAction) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<DockPanel, DockArgs>(current, null, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            cc.AddExisting<T, DockPanel>(current, i, childColumn, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// DockPanel column-range fill, with gridCompositeSettings passed when the composite is
    /// created.
    /// </summary>
    public static string AddChildrenInColumnRange<T>(
      this DockPanel chain,
      int childRow, int startIndex, int endIndex, T prototype, Action<int, T> constructorAction, GridSettings gridCompositeSettings) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<DockPanel, DockArgs>(current, null, gridCompositeSettings, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            cc.AddExisting<T, DockPanel>(current, childRow, i, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// DockPanel row-range fill, with gridCompositeSettings passed when the composite is created.
    /// </summary>
    public static string AddChildrenInRowRange<T>(
    this DockPanel chain,
    int startIndex, int endIndex, int childColumn, T prototype, Action<int, T> constructorAction, GridSettings gridCompositeSettings) where T : FrameworkElement,
      new()
    {
      var current = Guid.NewGuid().ToString();
      chain.AddComposite<DockPanel, DockArgs>(current, null, gridCompositeSettings, (cc) =>
      {
        IterHelpers.ApplyLoop(startIndex, endIndex + 1, (i) =>
        {
          if ((startIndex <= i) && (endIndex >= i))
          {
            T item = new T();
            item = CloneElement(prototype); // gets deep-copy of input
            constructorAction(i, item);
            cc.AddExisting<T, DockPanel>(current, i, childColumn, item);
          }
        });
      });
      return current;
    }
    /// <summary>
    /// A predicate over a single string argument. Because it is nested in Generators, outside code
    /// refers to it as Generators.Condition.
    /// </summary>
    public delegate bool Condition(string Arg);
  }
}
