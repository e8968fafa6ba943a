/*
 * Keeps each container's configuration in a string-keyed dictionary held in the element's Tag,
 * created on first write. Initializing a container stores its type, composite builder, parent
 * strategy, selected-item border and default item BorderSettings there. The Set... methods append
 * entries to a list under "ChildSettings". Each entry pairs a type test and a cell test with an
 * action. ApplySettings runs every matching entry on a newly added child in recording order, so a
 * later entry for the same property overrides an earlier one. Border settings are one shared
 * object that the setters change in place.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using FasterWPF.Selectors;

namespace FasterWPF
{
    /// <summary>
    /// Per-container settings. Each container keeps a Dictionary&lt;string, object&gt; in its Tag
    /// ("ContainerType", "IComposite", "IParent", "BorderSettings", "CompositeLookup",
    /// "ChildLookup", ...). The Set... methods record settings for the children of a type (and,
    /// where given, at a row and column) of the container's composites: each is applied to every
    /// child added later.
    /// </summary>
    public static class SettingsManager
    {
        /// <summary>
        /// One recorded setting: applied to a child of TargetType whose cell matches.
        /// </summary>
        internal class ChildSetting
        {
            /// <summary>
            /// A label for the entry. RemoveZIndexSetting finds entries by it, and several setters
            /// share one label, such as "Font" or "Foreground".
            /// </summary>
            public string Name;
            /// <summary>
            /// Tested with IsInstanceOfType, so subclasses match as well. A FrameworkElement target
            /// matches every child.
            /// </summary>
            public Type TargetType;
            /// <summary>
            /// Null means any row. Matching uses CellMatches, not this field, which
            /// RemoveZIndexSetting compares. For range setters it holds only the fixed coordinate,
            /// or null.
            /// </summary>
            public int? Row;
            public int? Column;
            /// <summary>
            /// The real cell test. It may cover a range, as in SetTextColorToCol.
            /// </summary>
            public Func<int, int, bool> CellMatches;
            /// <summary>
            /// Takes the child as FrameworkElement. Record wraps the typed action with a cast that
            /// is safe only after Matches has checked TargetType.
            /// </summary>
            public Action<FrameworkElement> Apply;

            public bool Matches(FrameworkElement child, int row, int column)
            {
                // The type is tested first, so the cell test never runs for children of other
                // types.
                return TargetType.IsInstanceOfType(child) && CellMatches(row, column);
            }
        }

        #region Storage

        internal static Dictionary<string, object> GetSettings(FrameworkElement source)
        {
            // Any value already in Tag that is not such a dictionary is replaced by the new empty
            // one below.
            Dictionary<string, object> settings = source.Tag as Dictionary<string, object>;
            if (settings == null)
            {
                settings = new Dictionary<string, object>();
                source.Tag = settings;
            }
            return settings;
        }

        /// <summary>
        /// Returns the setting stored under key, first storing create() there when there is none.
        /// </summary>
        internal static R GetOrCreateSetting<R>(FrameworkElement source, string key, Func<R> create)
        {
            Dictionary<string, object> settings = GetSettings(source);
            object value;
            if (!settings.TryGetValue(key, out value))
            {
                value = create();
                settings[key] = value;
            }
            // A stored value of another type makes this cast throw InvalidCastException, whereas
            // GetSetting returns the default instead.
            return (R)value;
        }

        /// <summary>
        /// Stores a value under key; a second store under the same key replaces the first.
        /// </summary>
        public static T StoreSetting<T>(this T source, string key, object value) where T : FrameworkElement
        {
            GetSettings(source)[key] = value;
            return source;
        }

        /// <summary>
        /// The value stored under key, or default(R) when there is none.
        /// </summary>
        public static R GetSetting<T, R>(this T source, string key) where T : FrameworkElement
        {
            // Reading never creates the dictionary, so a lookup leaves Tag unchanged on an element
            // that has no settings.
            Dictionary<string, object> settings = source.Tag as Dictionary<string, object>;
            object value;
            // A missing key and a value of another type both fall through to default(R). For
            // example, asking for a Brush under a key that holds a FontSettings returns null.
            if (settings != null && settings.TryGetValue(key, out value) && value is R)
            {
                return (R)value;
            }
            return default(R);
        }

        internal static void RemoveSetting(FrameworkElement source, string key)
        {
            GetSettings(source).Remove(key);
        }

        public static T SetContainerType<T>(this T source, ContainerType containerType) where T : FrameworkElement
        {
            return source.StoreSetting("ContainerType", containerType);
        }

        internal static ContainerType GetContainerType(FrameworkElement source)
        {
            // When nothing is stored, this returns ContainerType.None, since None is the enum's
            // zero value.
            return source.GetSetting<FrameworkElement, ContainerType>("ContainerType");
        }

        public static T SetIComposite<T>(this T source, IComposite composite) where T : FrameworkElement
        {
            return source.StoreSetting("IComposite", composite);
        }

        /// <summary>
        /// The composite builder that Initialize stored; an element that was never initialized as
        /// a container has none.
        /// </summary>
        public static IComposite GetIComposite<T>(this T source) where T : FrameworkElement
        {
            // A value of another type under "IComposite" also comes back as null, so it throws
            // here too.
            IComposite composite = source.GetSetting<T, IComposite>("IComposite");
            if (composite == null)
            {
                throw new NotAParentException(source.GetType().Name + " has not been initialized as a container.");
            }
            return composite;
        }

        internal static IParent GetIParent(FrameworkElement source)
        {
            // Like GetIComposite, a missing entry or an entry of another type throws
            // NotAParentException.
            IParent parent = source.GetSetting<FrameworkElement, IParent>("IParent");
            if (parent == null)
            {
                throw new NotAParentException(source.GetType().Name + " has not been initialized as a container.");
            }
            return parent;
        }

        /// <summary>
        /// Makes source a container, as every Initialize does: the Aero theme in its resources, its
        /// ContainerType, its IComposite and IParent, the selected-item border and the default
        /// BorderSettings of its composites.
        /// </summary>
        internal static T InitializeAsContainer<T>(T source, ContainerType containerType, IParent parent) where T : FrameworkElement
        {
            // A relative pack URI. LoadComponent resolves it from the PresentationFramework.Aero
            // assembly, which must be loadable at run time. Each call merges another copy into
            // this element's resources.
            Uri aeroColor = new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.Relative);
            source.Resources.MergedDictionaries.Add(Application.LoadComponent(aeroColor) as ResourceDictionary);
            // ContainerType is stored before CreateIComposite runs, so it is already in the
            // settings when the builder is made.
            source.SetContainerType(containerType);
            source.SetIComposite(source.CreateIComposite());
            source.StoreSetting("IParent", parent);
            // The default selected-item border is gray and one unit thick. A later AddItemBorder
            // call replaces both values.
            source.AddItemBorder(Brushes.Gray, new Thickness(1));
            // Writes a fresh BorderSettings, replacing any BorderSettings set before
            // initialization. Border setters therefore have to be called after this.
            return source.StoreSetting("BorderSettings", NewBorderSettings());
        }

        /// <summary>
        /// The brush and thickness that mark an item Border as selected.
        /// </summary>
        public static T AddItemBorder<T>(this T source, Brush borderBrush, Thickness borderThickness) where T : FrameworkElement
        {
            source.StoreSetting("ItemBorderBrush", borderBrush);
            return source.StoreSetting("ItemBorderThickness", borderThickness);
        }

        #endregion

        #region Settings chain

        internal static List<ChildSetting> GetChildSettings(FrameworkElement source)
        {
            // Created on first use, so a container with no recorded settings has no list.
            // ApplySettings treats that case as nothing to apply.
            return GetOrCreateSetting(source, "ChildSettings", () => new List<ChildSetting>());
        }

        /// <summary>
        /// Opens a settings chain; the settings recorded up to EndSettings reach the children
        /// added after them, not the ones already there.
        /// </summary>
        public static T BeginSettings<T>(this T chain) where T : FrameworkElement
        {
            // Returns the chain unchanged. The entries are recorded by the Set... calls
            // themselves.
            return chain;
        }

        public static T EndSettings<T>(this T chain) where T : FrameworkElement
        {
            return chain;
        }

        /// <summary>
        /// Applies every recorded setting that matches a child just added at row and column.
        /// </summary>
        internal static void ApplySettings(FrameworkElement chain, FrameworkElement child, int row, int column)
        {
            // Read through GetSetting so that applying settings never creates an empty list.
            List<ChildSetting> recorded = chain.GetSetting<FrameworkElement, List<ChildSetting>>("ChildSettings");
            if (recorded != null)
            {
                // Entries run in the order they were recorded. A later entry for the same property
                // and cell overrides an earlier one on the same child.
                foreach (ChildSetting setting in recorded)
                {
                    if (setting.Matches(child, row, column))
                    {
                        setting.Apply(child);
                    }
                }
            }
        }

        private static T Record<K, T>(T chain, string name, int? row, int? column, Action<K> apply) where K : FrameworkElement where T : FrameworkElement
        {
            // A null row or column acts as a wildcard. With row 2 and column null, cells (2,0) and
            // (2,5) match and (1,0) does not.
            return Record<K, T>(chain, name, row, column, (r, c) => (row == null || row == r) && (column == null || column == c), apply);
        }

        private static T Record<K, T>(T chain, string name, int? row, int? column, Func<int, int, bool> cellMatches, Action<K> apply) where K : FrameworkElement where T : FrameworkElement
        {
            // Appended, never merged. Recording the same setting twice runs both entries, in
            // order.
            GetChildSettings(chain).Add(new ChildSetting()
            {
                Name = name,
                TargetType = typeof(K),
                Row = row,
                Column = column,
                CellMatches = cellMatches,
                Apply = (fe) => apply((K)fe)
            });
            return chain;
        }

        private static Action<K> PropertySetter<K>(string propertyName, object value) where K : FrameworkElement
        {
            // Looked up once, when the setting is recorded, so a wrong name throws here rather
            // than when a child is added. Only public instance properties of K are found.
            PropertyInfo property = typeof(K).GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                throw new InvalidPropertyException(typeof(K).Name + " has no property " + propertyName + ".", propertyName);
            }
            // A value of the wrong type for the property is rejected by reflection only when a
            // child is added and the setter runs.
            return (child) => property.SetValue(child, value);
        }

        /// <summary>
        /// Sets the named property on children of type K at row and column.
        /// </summary>
        public static T Set<K, T>(this T chain, int row, int column, string propertyName, object value) where K : FrameworkElement where T : FrameworkElement
        {
            // One property at one cell. For example, Set<TextBlock, Grid>(0, 1, "FontSize", 14.0)
            // affects only TextBlocks at row 0, column 1.
            return Record<K, T>(chain, propertyName, row, column, PropertySetter<K>(propertyName, value));
        }

        /// <summary>
        /// Sets the named property on every child of type K.
        /// </summary>
        public static T Set<K, T>(this T chain, string propertyName, object value) where K : FrameworkElement where T : FrameworkElement
        {
            // Row and column are both null, so every child of type K in any cell matches.
            return Record<K, T>(chain, propertyName, null, null, PropertySetter<K>(propertyName, value));
        }

        public static FrameworkElement Set<K>(this FrameworkElement chain, int row, int column, string propertyName, object value) where K : FrameworkElement
        {
            // Fixes T to FrameworkElement, so the call needs only the child type.
            return chain.Set<K, FrameworkElement>(row, column, propertyName, value);
        }

        public static T SetAttachedProperty<K, T>(this T chain, string settingName, int row, int column, Action<K> setter) where K : FrameworkElement where T : FrameworkElement
        {
            // settingName is only the entry's label. The setter may set any value, attached or
            // not.
            return Record<K, T>(chain, settingName, row, column, setter);
        }

        public static T SetAttachedProperty<K, T>(this T chain, string settingName, Action<K> setter) where K : FrameworkElement where T : FrameworkElement
        {
            return Record<K, T>(chain, settingName, null, null, setter);
        }

        public static T SetTextColor<T>(this T chain, int row, int column, Brush brush) where T : FrameworkElement
        {
            // Sets the Foreground of TextBlocks only. Labels have their own method below.
            return Record<TextBlock, T>(chain, "Foreground", row, column, tb => tb.Foreground = brush);
        }

        public static T SetTextColorToCol<T>(this T chain, int column, int fromRow, int toRow, Brush brush) where T : FrameworkElement
        {
            // Row is null and Column is the column, but the range test decides the match. For
            // column 1 with rows 2 to 4, (3,1) matches and (5,1) does not. If fromRow is greater
            // than toRow, nothing matches.
            return Record<TextBlock, T>(chain, "Foreground", null, column, (r, c) => c == column && r >= fromRow && r <= toRow, tb => tb.Foreground = brush);
        }

        public static T SetFont<T>(this T chain, int row, int column, string fontFamily, double fontSize, FontWeight fontWeight, FontStyle fontStyle) where T : FrameworkElement
        {
            // Passes null decorations, so existing TextDecorations are kept.
            return chain.SetFont(row, column, fontFamily, fontSize, fontWeight, fontStyle, null);
        }

        /// <summary>
        /// Font of the TextBlocks at row and column; null decorations leave theirs as they are.
        /// </summary>
        public static T SetFont<T>(this T chain, int row, int column, string fontFamily, double fontSize, FontWeight fontWeight, FontStyle fontStyle, TextDecorationCollection textDecorations) where T : FrameworkElement
        {
            // All four font values are set together under the single label "Font".
            return Record<TextBlock, T>(chain, "Font", row, column, tb =>
            {
                tb.FontFamily = new FontFamily(fontFamily);
                tb.FontSize = fontSize;
                tb.FontWeight = fontWeight;
                tb.FontStyle = fontStyle;
                if (textDecorations != null)
                {
                    tb.TextDecorations = textDecorations;
                }
            });
        }

        public static T SetFontOnLabel<T>(this T chain, int row, int column, string fontFamily, double fontSize, FontWeight fontWeight, FontStyle fontStyle) where T : FrameworkElement
        {
            // A separate entry because Label is a Control, not a TextBlock, so the TextBlock
            // entries never reach it.
            return Record<Label, T>(chain, "Font", row, column, lbl =>
            {
                lbl.FontFamily = new FontFamily(fontFamily);
                lbl.FontSize = fontSize;
                lbl.FontWeight = fontWeight;
                lbl.FontStyle = fontStyle;
            });
        }

        public static T SetTextColorForLabel<T>(this T chain, int row, int column, Brush brush) where T : FrameworkElement
        {
            return Record<Label, T>(chain, "Foreground", row, column, lbl => lbl.Foreground = brush);
        }

        public static T SetHorizontalAlignmentForLabel<T>(this T chain, int row, int column, HorizontalAlignment alignment) where T : FrameworkElement
        {
            return Record<Label, T>(chain, "HorizontalAlignment", row, column, lbl => lbl.HorizontalAlignment = alignment);
        }

        public static T SetHorizontalAlignmentForText<T>(this T chain, int row, int column, TextAlignment alignment) where T : FrameworkElement
        {
            return Record<TextBlock, T>(chain, "TextAlignment", row, column, tb => tb.TextAlignment = alignment);
        }

        public static T SetHorizontalAlignment<T>(this T chain, int row, int column, TextAlignment alignment) where T : FrameworkElement
        {
            // Despite its name, this sets the TextAlignment of TextBlocks, not
            // HorizontalAlignment.
            return chain.SetHorizontalAlignmentForText(row, column, alignment);
        }

        public static T SetVerticalAlignment<T>(this T chain, int row, int column, VerticalAlignment alignment) where T : FrameworkElement
        {
            // Targets FrameworkElement, so every child in the cell is aligned, whatever its type.
            return Record<FrameworkElement, T>(chain, "VerticalAlignment", row, column, fe => fe.VerticalAlignment = alignment);
        }

        public static T SetTextPadding<T>(this T chain, int row, int column, Thickness padding) where T : FrameworkElement
        {
            return Record<TextBlock, T>(chain, "Padding", row, column, tb => tb.Padding = padding);
        }

        public static T SetTextBackground<T>(this T chain, int row, int column, Brush brush) where T : FrameworkElement
        {
            return Record<TextBlock, T>(chain, "Background", row, column, tb => tb.Background = brush);
        }

        public static T SetTextEffect<T>(this T chain, int row, int column, Effect effect) where T : FrameworkElement
        {
            return Record<TextBlock, T>(chain, "Effect", row, column, tb => tb.Effect = effect);
        }

        public static T SetTextWrapping<T>(this T chain, int row, int column, TextWrapping wrapping) where T : FrameworkElement
        {
            return Record<TextBlock, T>(chain, "TextWrapping", row, column, tb => tb.TextWrapping = wrapping);
        }

        public static T SetTextMaxHeight<T>(this T chain, int row, int column, double maxHeight) where T : FrameworkElement
        {
            return Record<TextBlock, T>(chain, "MaxHeight", row, column, tb => tb.MaxHeight = maxHeight);
        }

        public static T SetTextMaxWidth<T>(this T chain, int row, int column, double maxWidth) where T : FrameworkElement
        {
            return Record<TextBlock, T>(chain, "MaxWidth", row, column, tb => tb.MaxWidth = maxWidth);
        }

        public static T SetImageMargin<T>(this T chain, int row, int column, Thickness margin) where T : FrameworkElement
        {
            return Record<Image, T>(chain, "Margin", row, column, img => img.Margin = margin);
        }

        public static T SetImageStretch<T>(this T chain, int row, int column, Stretch stretch) where T : FrameworkElement
        {
            return Record<Image, T>(chain, "Stretch", row, column, img => img.Stretch = stretch);
        }

        public static T SetImageHorizontalAlignment<T>(this T chain, int row, int column, HorizontalAlignment alignment) where T : FrameworkElement
        {
            return Record<Image, T>(chain, "HorizontalAlignment", row, column, img => img.HorizontalAlignment = alignment);
        }

        /// <summary>
        /// Tags the child at row and column with selector class names (see Select).
        /// </summary>
        public static T SetSelectorClass<T>(this T chain, int row, int column, params string[] classNames) where T : FrameworkElement
        {
            // The class names are captured now and given to each matching child as it is added.
            return Record<FrameworkElement, T>(chain, "SelectorClass", row, column, fe => fe.SetSelectorClass(classNames));
        }

        public static T SetZIndex<K, T>(this T chain, int row, int column, int zIndex) where K : FrameworkElement where T : FrameworkElement
        {
            // Panel.SetZIndex is an attached value. It affects stacking only when the child sits
            // directly in a Panel.
            return Record<K, T>(chain, "ZIndex", row, column, fe => Panel.SetZIndex(fe, zIndex));
        }

        /// <summary>
        /// Drops the ZIndex settings recorded for K at row and column, so later children keep
        /// their own ZIndex.
        /// </summary>
        public static T RemoveZIndexSetting<K, T>(this T chain, int row, int column) where K : FrameworkElement where T : FrameworkElement
        {
            // Compares the stored Row and Column exactly. An entry recorded for another cell, or
            // with null row or column, stays.
            GetChildSettings(chain).RemoveAll(s => s.Name == "ZIndex" && s.TargetType == typeof(K) && s.Row == row && s.Column == column);
            return chain;
        }

        /// <summary>
        /// Registers a named font for SetFontToRowByStyleKey.
        /// </summary>
        public static T CreateFontStyleKey<T>(this T chain, string styleKey, string fontFamily, double fontSize, FontWeight fontWeight, FontStyle fontStyle) where T : FrameworkElement
        {
            // Keys are prefixed, so font and colour style keys with the same name do not collide.
            // Creating a key again replaces its stored value.
            return chain.StoreSetting("FontStyleKey_" + styleKey, new FontSettings() { FontFamily = fontFamily, FontSize = fontSize, FontWeight = fontWeight, FontStyle = fontStyle });
        }

        /// <summary>
        /// Registers a named colour for SetTextColorToRowByStyleKey.
        /// </summary>
        public static T CreateColorStyleKey<T>(this T chain, string styleKey, Brush brush) where T : FrameworkElement
        {
            return chain.StoreSetting("ColorStyleKey_" + styleKey, brush);
        }

        public static T SetFontToRowByStyleKey<T>(this T chain, string styleKey, int row, int fromColumn, int toColumn) where T : FrameworkElement
        {
            // Resolved when the setting is recorded. A later CreateFontStyleKey under the same key
            // does not change entries already recorded.
            FontSettings font = chain.GetSetting<T, FontSettings>("FontStyleKey_" + styleKey);
            if (font == null)
            {
                throw new InvalidPropertyException("No font style was created under " + styleKey + ".", styleKey);
            }
            // Column is null and the range test decides the match. For row 0 with columns 1 to 3,
            // (0,2) matches and (1,2) does not.
            return Record<TextBlock, T>(chain, "Font", row, null, (r, c) => r == row && c >= fromColumn && c <= toColumn, tb => font.ApplyFontSettings(tb));
        }

        public static T SetTextColorToRowByStyleKey<T>(this T chain, string styleKey, int row, int fromColumn, int toColumn) where T : FrameworkElement
        {
            // Like the font style key, the brush is resolved at recording time. A missing key
            // throws before anything is recorded.
            Brush brush = chain.GetSetting<T, Brush>("ColorStyleKey_" + styleKey);
            if (brush == null)
            {
                throw new InvalidPropertyException("No color style was created under " + styleKey + ".", styleKey);
            }
            return Record<TextBlock, T>(chain, "Foreground", row, null, (r, c) => r == row && c >= fromColumn && c <= toColumn, tb => tb.Foreground = brush);
        }

        #endregion

        #region Item Border and inner container settings

        internal static BorderSettings GetBorderSettings(FrameworkElement chain)
        {
            // If Initialize has not stored BorderSettings, this creates and stores the defaults.
            // Callers then change that object in place.
            return GetOrCreateSetting(chain, "BorderSettings", NewBorderSettings);
        }

        private static BorderSettings NewBorderSettings()
        {
            // NaN width and height leave the Border to size itself. A zero thickness shows no
            // border until a setter changes it.
            return new BorderSettings() { Width = double.NaN, Height = double.NaN, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(0), CornerRadius = new CornerRadius(0), Padding = new Thickness(0) };
        }

        /// <summary>
        /// Size, brush and thickness of the Borders made around later composites.
        /// </summary>
        public static T SetItemBorderSettings<T>(this T chain, double width, double height, Brush borderBrush, Thickness borderThickness) where T : FrameworkElement
        {
            // Changes the shared object in place, so Borders made after this call use the new
            // values.
            BorderSettings settings = GetBorderSettings(chain);
            settings.Width = width;
            settings.Height = height;
            settings.BorderBrush = borderBrush;
            settings.BorderThickness = borderThickness;
            return chain;
        }

        public static T SetItemBorderSettingsFull<T>(this T chain, double width, double height, Brush borderBrush, Thickness borderThickness, CornerRadius cornerRadius, Thickness padding) where T : FrameworkElement
        {
            // Runs the four-value setter first, then adds the corner radius and padding to the
            // same object.
            chain.SetItemBorderSettings(width, height, borderBrush, borderThickness);
            BorderSettings settings = GetBorderSettings(chain);
            settings.CornerRadius = cornerRadius;
            settings.Padding = padding;
            return chain;
        }

        public static T SetItemBorderColorAndThickness<T>(this T chain, Brush borderBrush, Thickness borderThickness) where T : FrameworkElement
        {
            BorderSettings settings = GetBorderSettings(chain);
            settings.BorderBrush = borderBrush;
            settings.BorderThickness = borderThickness;
            return chain;
        }

        public static T SetUseLayoutRounding<T>(this T chain, bool useLayoutRounding) where T : FrameworkElement
        {
            // Stored only, under "UseLayoutRounding". Other code reads it when it builds elements.
            return chain.StoreSetting("UseLayoutRounding", useLayoutRounding);
        }

        /// <summary>
        /// LastChildFill of the DockPanels made inside later composites.
        /// </summary>
        public static T SetCompositeDockPanelLastChildFill<T>(this T chain, bool lastChildFill) where T : FrameworkElement
        {
            // Stored only. It applies to DockPanels that are created after this call.
            return chain.StoreSetting("DockPanelLastChildFill", lastChildFill);
        }

        #endregion
    }
}
