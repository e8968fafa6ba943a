/*
 * Static extension methods that create WPF Bindings between two pieces of a composite control.
 * Those pieces are the parent of type T, the container found for a Border, the Border itself, a
 * child stored in the parent's lookup dictionary under a key plus row and column, or any
 * FrameworkElement or DependencyObject passed in. In every method the element whose SetBinding is
 * called is the binding target, the other element is the Source, and the given dependency property
 * is the Path. Methods extending Border, ContentControl or a single element bind at once. Methods
 * extending InnerChain only queue a lambda in chain.Item3; when it runs, it calls the matching
 * ContentControl overload with chain.Item2 as the key. Each variant has a twin that also sets an
 * IValueConverter on the Binding.
 */
using O = System.Object;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DP = System.Windows.DependencyProperty;
using DO = System.Windows.DependencyObject;
using UST = System.Windows.Data.UpdateSourceTrigger;
using DM = System.Windows.Data.BindingMode;

namespace FasterWPF
{
    /// <summary>
    /// The aliases O, DP, DO, UST and DM only shorten these signatures. O and Object name the same
    /// type, so the child dictionaries declared with either are the same Dictionary&lt;string,
    /// object&gt;.
    /// </summary>
    public static class CommonDatabinding
    {
        #region DataBinding Related Functions
        //=========================================================================================//
        // DATA BIND FUNCTIONS                                                                     //
        //=========================================================================================//
        //Container to parent
        public static void DataBindContainersPropertyToParents<K,T>(this Border border, DP depPropertyOnContainer, DP depPropertyOnParentThatContainerBindsTo, UST uSourceTrigger, DM bMode) where K:FrameworkElement where T : FrameworkElement
        {
            // The parent must be resolved first because the container is then obtained from that
            // parent for this same Border, so the two lookups cannot be swapped.
            T parent = border.GetParentFromComposite<T>();
            K container = parent.GetContainerFromComposite<K,T>(border);
            // The container is the target and the parent the source. With BindingMode.OneWay,
            // changes to the parent's property flow into the container; with TwoWay, edits on the
            // container are also written back to the parent. uSourceTrigger only matters for modes
            // that write back to the source. Calling SetBinding again on the same container
            // property replaces this binding.
            container.SetBinding(depPropertyOnContainer, new Binding { Source = parent, Path = new PropertyPath(depPropertyOnParentThatContainerBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Same as the overload above, except that the converter transforms the parent's value
        /// before it reaches the container and, in modes that write back, converts the container's
        /// value on its way to the parent.
        /// </summary>
        public static void DataBindContainersPropertyToParents<K, T>(this Border border, DP depPropertyOnContainer, DP depPropertyOnParentThatContainerBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            T parent = border.GetParentFromComposite<T>();
            K container = parent.GetContainerFromComposite<K,T>(border);
            container.SetBinding(depPropertyOnContainer, new Binding { Source = parent, Path = new PropertyPath(depPropertyOnParentThatContainerBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Child to Another
        public static InnerChain<T> DataBindOneChildsPropertyToAnother<K,Z,T>(this InnerChain<T> chain, int rowK, int columnK, int rowZ, int columnZ, DP depPropertyOnK, DP depPropertyOnZThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where Z : FrameworkElement where T : FrameworkElement
        {
            // Nothing is bound here. The lambda is stored in chain.Item3 and binds only when it is
            // later invoked with a container. chain.Item2 is read inside the lambda, so it is
            // evaluated when the lambda runs, not when it is queued.
            chain.Item3.Add((container) =>
            {
                container.DataBindOneChildsPropertyToAnother<K, Z, T>(chain.Item2, rowK, columnK, rowZ, columnZ, depPropertyOnK, depPropertyOnZThatKBindsTo, uSourceTrigger, bMode);
                // The lambda returns the container it was given unchanged; creating the binding is
                // its only effect.
                return container;
            });
            // Returning the chain lets further calls be appended fluently.
            return chain;
        }
        /// <summary>
        /// Does the work that the InnerChain overload defers. key is the prefix under which the
        /// parent stored its children, and both children must be found in the same parent's
        /// dictionary.
        /// </summary>
        public static void DataBindOneChildsPropertyToAnother<K,Z, T>(this ContentControl chain, string key, int rowK, int columnK, int rowZ, int columnZ, DP depPropertyOnK, DP depPropertyOnZThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where Z : FrameworkElement where T : FrameworkElement
        {
            // The parent T is recovered from this ContentControl, and its lookup dictionary maps
            // composed keys to the child elements.
            T par = chain.GetTFromChildContentControl<T>();
            Dictionary<string, Object> childdict = par.GetChildLookupDictionary<T>();
            // Keys are built as key + "_" + row + "_" + column. For key "item" with rowK 1 and
            // columnK 2 this gives "item_1_2"; rowZ 0 and columnZ 2 give "item_0_2".
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            string z = "_" + rowZ + "_" + columnZ; ;
            string keyz = key + z;
            // The indexer throws KeyNotFoundException when nothing was stored under the key. The
            // cast throws InvalidCastException when the stored object is not a K or a Z, so the
            // generic arguments must match the real child types.
            K child = (K)childdict[key2];
            Z childz = (Z)childdict[keyz];
            // Child K is the target and child Z the source, so with OneWay the K element follows
            // Z's property. Using the same row and column for both binds an element to itself.
            child.SetBinding(depPropertyOnK, new Binding { Source = childz, Path = new PropertyPath(depPropertyOnZThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Deferred form of the converter overload below. The converter is captured by the lambda
        /// and handed on unchanged when the chain runs it.
        /// </summary>
        public static InnerChain<T> DataBindOneChildsPropertyToAnother<K, Z, T>(this InnerChain<T> chain, int rowK, int columnK, int rowZ, int columnZ, DP depPropertyOnK, DP depPropertyOnZThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where Z : FrameworkElement where T : FrameworkElement
        {
            chain.Item3.Add((container) =>
            {
                container.DataBindOneChildsPropertyToAnother<K, Z, T>(chain.Item2, rowK, columnK, rowZ, columnZ, depPropertyOnK, depPropertyOnZThatKBindsTo, uSourceTrigger, bMode, converter);
                return container;
            });
            return chain;
        }
        /// <summary>
        /// Identical to the unconverted ContentControl overload apart from the Converter on the
        /// Binding, which maps Z's value into the type of K's property.
        /// </summary>
        public static void DataBindOneChildsPropertyToAnother<K, Z, T>(this ContentControl chain, string key, int rowK, int columnK, int rowZ, int columnZ, DP depPropertyOnK, DP depPropertyOnZThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where Z : FrameworkElement where T : FrameworkElement
        {
            T par = chain.GetTFromChildContentControl<T>();
            Dictionary<string, Object> childdict = par.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            string z = "_" + rowZ + "_" + columnZ; ;
            string keyz = key + z;
            K child = (K)childdict[key2];
            Z childz = (Z)childdict[keyz];
            child.SetBinding(depPropertyOnK, new Binding { Source = childz, Path = new PropertyPath(depPropertyOnZThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger,Converter = converter });
        }

        //Child to Parent
        public static InnerChain<T> DataBindOneChildsPropertyToParents<K, T>(this InnerChain<T> chain, int rowK, int columnK, DP depPropertyOnK, DP depPropertyOnParentThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where T : FrameworkElement
        {
            // Defers the child-to-parent binding until the chain runs the stored lambda on a
            // container. chain.Item2 supplies the key prefix at that time.
            chain.Item3.Add((container) => {
                container.DataBindOneChildsPropertyToParents<K,T>(chain.Item2, rowK, columnK, depPropertyOnK, depPropertyOnParentThatKBindsTo, uSourceTrigger, bMode);
                return container;
            });
            return chain;
        }
        /// <summary>
        /// Only one dictionary lookup is needed here, because the source is the parent itself,
        /// recovered from the ContentControl.
        /// </summary>
        public static void DataBindOneChildsPropertyToParents<K,T>(this ContentControl chain, string key, int rowK, int columnK, DP depPropertyOnK, DP depPropertyOnParentThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where T : FrameworkElement
        {
            T par = chain.GetTFromChildContentControl<T>();
            Dictionary<string, Object> childdict = par.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K child = (K)childdict[key2];
            // The child is the target and par the source. With key "cell", rowK 3 and columnK 0,
            // the child fetched is the one stored as "cell_3_0", and it then follows the parent's
            // property.
            child.SetBinding(depPropertyOnK, new Binding { Source = par, Path = new PropertyPath(depPropertyOnParentThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }

        /// <summary>
        /// Deferred converter variant of the child-to-parent binding; the work is done by the
        /// ContentControl overload below.
        /// </summary>
        public static InnerChain<T> DataBindOneChildsPropertyToParents<K, T>(this InnerChain<T> chain, int rowK, int columnK, DP depPropertyOnK, DP depPropertyOnParentThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            chain.Item3.Add((container) => {
                container.DataBindOneChildsPropertyToParents<K, T>(chain.Item2, rowK, columnK, depPropertyOnK, depPropertyOnParentThatKBindsTo, uSourceTrigger, bMode, converter);
                return container;
            });
            return chain;
        }
        /// <summary>
        /// Converter twin of the ContentControl child-to-parent overload; the converter runs on the
        /// parent's value before it is assigned to the child.
        /// </summary>
        public static void DataBindOneChildsPropertyToParents<K, T>(this ContentControl chain, string key, int rowK, int columnK, DP depPropertyOnK, DP depPropertyOnParentThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            T par = chain.GetTFromChildContentControl<T>();
            Dictionary<string, Object> childdict = par.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K child = (K)childdict[key2];
            child.SetBinding(depPropertyOnK, new Binding { Source = par, Path = new PropertyPath(depPropertyOnParentThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Border to parent
        public static void DataBindBordersPropertyToParents<T>(this Border border, DP depPropertyOnBorder, DP depPropertyOnParentThatBorderBindsTo, UST uSourceTrigger, DM bMode) where T : FrameworkElement
        {
            // No container or child lookup is needed, because the Border itself is the target;
            // only the parent is resolved to serve as the source.
            T parent = border.GetParentFromComposite<T>();
            border.SetBinding(depPropertyOnBorder, new Binding { Source = parent, Path = new PropertyPath(depPropertyOnParentThatBorderBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the Border-to-parent binding; a lookup failure in
        /// GetParentFromComposite surfaces before any binding is made.
        /// </summary>
        public static void DataBindBordersPropertyToParents<T>(this Border border, DP depPropertyOnBorder, DP depPropertyOnParentThatBorderBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where T : FrameworkElement
        {
            T parent = border.GetParentFromComposite<T>();
            border.SetBinding(depPropertyOnBorder, new Binding { Source = parent, Path = new PropertyPath(depPropertyOnParentThatBorderBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Parent to container
        public static void DataBindParentsPropertytoContainers<K,T>(this Border border, DP depPropertyOnParent, DP depPropertyOnContainerThatParentBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where T : FrameworkElement
        {
            // The direction is the reverse of the container-to-parent methods. The parent becomes
            // the target, so a OneWay binding here lets one container drive a property of the
            // whole parent.
            T parent = border.GetParentFromComposite<T>();
            K container = parent.GetContainerFromComposite<K,T>(border);
            // Because the target is the parent, calling this for several Borders with the same
            // depPropertyOnParent leaves only the last binding in place, since each SetBinding
            // replaces the previous one.
            parent.SetBinding(depPropertyOnParent, new Binding { Source = container, Path = new PropertyPath(depPropertyOnContainerThatParentBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the parent-to-container binding; the converter maps the container's
        /// value into the parent's property type.
        /// </summary>
        public static void DataBindParentsPropertytoContainers<K, T>(this Border border, DP depPropertyOnParent, DP depPropertyOnContainerThatParentBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            T parent = border.GetParentFromComposite<T>();
            K container = parent.GetContainerFromComposite<K,T>(border);
            parent.SetBinding(depPropertyOnParent, new Binding { Source = container, Path = new PropertyPath(depPropertyOnContainerThatParentBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Parent to child
        public static InnerChain<T> DataBindParentsPropertyToOneChilds<K, T>(this InnerChain<T> chain, int rowK, int columnK, DP depPropertyOnParent, DP depPropertyOnKThatParentBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where T : FrameworkElement
        {
            // Deferred parent-to-child binding, queued in chain.Item3 and carried out by the
            // ContentControl overload with chain.Item2 as the key.
            chain.Item3.Add((container) =>
            {
                container.DataBindParentsPropertyToOneChilds<K, T>(chain.Item2, rowK, columnK, depPropertyOnParent, depPropertyOnKThatParentBindsTo, uSourceTrigger, bMode);
                return container;
            });
            return chain;
        }
        /// <summary>
        /// Resolves the parent and one child exactly as the child-to-parent overload does, then
        /// binds in the opposite direction.
        /// </summary>
        public static void DataBindParentsPropertyToOneChilds<K, T>(this ContentControl chain, string key, int rowK, int columnK, DP depPropertyOnParent, DP depPropertyOnKThatParentBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where T : FrameworkElement
        {
            T par = chain.GetTFromChildContentControl<T>();
            Dictionary<string, Object> childdict = par.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K child = (K)childdict[key2];
            // par is the target, so the parent's property mirrors the child stored at key + "_" +
            // rowK + "_" + columnK. A later call for a different child on the same parent property
            // replaces this binding.
            par.SetBinding(depPropertyOnParent, new Binding { Source = child, Path = new PropertyPath(depPropertyOnKThatParentBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }

        /// <summary>
        /// Deferred converter variant; the captured converter is passed through to the
        /// ContentControl overload when the lambda runs.
        /// </summary>
        public static InnerChain<T> DataBindParentsPropertyToOneChilds<K, T>(this InnerChain<T> chain, int rowK, int columnK, DP depPropertyOnParent, DP depPropertyOnKThatParentBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            chain.Item3.Add((container) => {
                container.DataBindParentsPropertyToOneChilds<K, T>(chain.Item2, rowK, columnK, depPropertyOnParent, depPropertyOnKThatParentBindsTo, uSourceTrigger, bMode, converter);
                return container;
            });
            return chain;
        }

        /// <summary>
        /// Converter twin of the ContentControl parent-to-child overload; the converter runs on the
        /// child's value before it is assigned to the parent.
        /// </summary>
        public static void DataBindParentsPropertyToOneChilds<K, T>(this ContentControl chain, string key, int rowK,  int columnK, DP depPropertyOnParent, DP depPropertyOnKThatParentBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            T par = chain.GetTFromChildContentControl<T>();
            Dictionary<string, Object> childdict = par.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K child = (K)childdict[key2];
            par.SetBinding(depPropertyOnParent, new Binding { Source = child, Path = new PropertyPath(depPropertyOnKThatParentBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Parent to border
        public static void DataBindParentsPropertyToBorders<T>(this Border border, DP depPropertyOnParent, DP depPropertyOnBorderThatParentBindsTo, UST uSourceTrigger, DM bMode) where T : FrameworkElement
        {
            // The parent is the target and the Border itself the source, so no container or child
            // lookup is needed.
            T parent = border.GetParentFromComposite<T>();
            parent.SetBinding(depPropertyOnParent, new Binding { Source = border, Path = new PropertyPath(depPropertyOnBorderThatParentBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the parent-to-Border binding.
        /// </summary>
        public static void DataBindParentsPropertyToBorders<T>(this Border border, DP depPropertyOnParent, DP depPropertyOnBorderThatParentBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where T : FrameworkElement
        {
            T parent = border.GetParentFromComposite<T>();
            parent.SetBinding(depPropertyOnParent, new Binding { Source = border, Path = new PropertyPath(depPropertyOnBorderThatParentBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Container to child
        public static void DataBindContainersPropertyToOneChilds<K, C, T>(this Border b, string key, int rowK, int columnK, DP depPropertyOnContainer, DP depPropertyOnKThatContainerBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where C : FrameworkElement where T : FrameworkElement
        {
            // This family extends Border rather than InnerChain, so it binds immediately. The
            // Border yields the parent and, through the parent, the container C; the child K comes
            // from the parent's dictionary under key plus row and column.
            T parent = b.GetParentFromComposite<T>();
            C container = parent.GetContainerFromComposite<C,T>(b);
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            // A missing key, or a stored object of another type, throws here before any binding is
            // made.
            K childk = (K)childdict[key2];
            // The container is the target and the child the source; with TwoWay, edits on the
            // container write back to the child.
            container.SetBinding(depPropertyOnContainer, new Binding { Source = childk, Path = new PropertyPath(depPropertyOnKThatContainerBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the container-to-child binding; it uses the same three lookups in
        /// the same order.
        /// </summary>
        public static void DataBindContainersPropertyToOneChilds<K, C, T>(this Border b, string key, int rowK, int columnK, DP depPropertyOnContainer, DP depPropertyOnKThatContainerBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where C : FrameworkElement where T : FrameworkElement
        {
            T parent = b.GetParentFromComposite<T>();
            C container = parent.GetContainerFromComposite<C,T>(b);
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K childk = (K)childdict[key2];
            container.SetBinding(depPropertyOnContainer, new Binding { Source = childk, Path = new PropertyPath(depPropertyOnKThatContainerBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Child to container
        public static void DataBindOneChildsPropertyToContainers<K, C, T>(this Border b, string key, int rowK, int columnK, DP depPropertyOnK, DP depPropertyOnContainerThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where C : FrameworkElement where T : FrameworkElement
        {
            // Uses the same three lookups as the container-to-child methods, with the roles
            // swapped so that the child is the target.
            T parent = b.GetParentFromComposite<T>();
            C container = parent.GetContainerFromComposite<C,T>(b);
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K childk = (K)childdict[key2];
            // With TwoWay, edits to the child's property are written back to the container's
            // property at the moment chosen by uSourceTrigger.
            childk.SetBinding(depPropertyOnK, new Binding { Source = container, Path = new PropertyPath(depPropertyOnContainerThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the child-to-container binding.
        /// </summary>
        public static void DataBindOneChildsPropertyToContainers<K, C, T>(this Border b, string key, int rowK, int columnK, DP depPropertyOnK, DP depPropertyOnContainerThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where C : FrameworkElement where T : FrameworkElement
        {
            T parent = b.GetParentFromComposite<T>();
            C container = parent.GetContainerFromComposite<C,T>(b);
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K childk = (K)childdict[key2];
            childk.SetBinding(depPropertyOnK, new Binding { Source = container, Path = new PropertyPath(depPropertyOnContainerThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Container to border
        public static void DataBindContainersPropertytoBorders<K, T>(this Border border, DP depPropertyOnContainer, DP depPropertyOnBorderThatContainerBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where T : FrameworkElement
        {
            // The parent is fetched only to locate the container belonging to this Border; it
            // takes no part in the binding itself.
            T parent = border.GetParentFromComposite<T>();
            K container = parent.GetContainerFromComposite<K,T>(border);
            // The container is the target and the Border that located it is the source.
            container.SetBinding(depPropertyOnContainer, new Binding { Source = border, Path = new PropertyPath(depPropertyOnBorderThatContainerBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the container-to-Border binding.
        /// </summary>
        public static void DataBindContainersPropertytoBorders<K, T>(this Border border, DP depPropertyOnContainer, DP depPropertyOnBorderThatContainerBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            T parent = border.GetParentFromComposite<T>();
            K container = parent.GetContainerFromComposite<K,T>(border);
            container.SetBinding(depPropertyOnContainer, new Binding { Source = border, Path = new PropertyPath(depPropertyOnBorderThatContainerBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Border to container
        public static void DataBindBordersPropertytoContainers<K, T>(this Border border, DP depPropertyOnBorder, DP depPropertyOnContainerThatBorderBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where T : FrameworkElement
        {
            // The parent is again only a route to the container; here the Border is the target and
            // the container the source.
            T parent = border.GetParentFromComposite<T>();
            K container = parent.GetContainerFromComposite<K,T>(border);
            border.SetBinding(depPropertyOnBorder, new Binding { Source = container, Path = new PropertyPath(depPropertyOnContainerThatBorderBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the Border-to-container binding.
        /// </summary>
        public static void DataBindBordersPropertytoContainers<K, T>(this Border border, DP depPropertyOnBorder, DP depPropertyOnContainerThatBorderBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            T parent = border.GetParentFromComposite<T>();
            K container = parent.GetContainerFromComposite<K,T>(border);
            border.SetBinding(depPropertyOnBorder, new Binding { Source = container, Path = new PropertyPath(depPropertyOnContainerThatBorderBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Child to border
        public static void DataBindOneChildsPropertyToBorders<K, T>(this Border b, string key, int rowK, int columnK, DP depPropertyOnK, DP depPropertyOnBorderThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where T : FrameworkElement
        {
            // The parent is needed only for its child dictionary; the child is then bound to the
            // Border it was reached from.
            T parent = b.GetParentFromComposite<T>();
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K childk = (K)childdict[key2];
            // The child is the target and this Border the source. For example, key "row" with rowK
            // 0 and columnK 4 selects the child stored as "row_0_4".
            childk.SetBinding(depPropertyOnK, new Binding { Source = b, Path = new PropertyPath(depPropertyOnBorderThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the child-to-Border binding.
        /// </summary>
        public static void DataBindOneChildsPropertyToBorders<K, T>(this Border b, string key, int rowK, int columnK, DP depPropertyOnK, DP depPropertyOnBorderThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            T parent = b.GetParentFromComposite<T>();
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K childk = (K)childdict[key2];
            childk.SetBinding(depPropertyOnK, new Binding { Source = b, Path = new PropertyPath(depPropertyOnBorderThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Border to child
        public static void DataBindBordersPropertyToOneChilds<K, T>(this Border b,string key, int rowK, int columnK, DP depPropertyOnBorder, DP depPropertyOnKThatBorderBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where T : FrameworkElement
        {
            // Mirror of the child-to-Border methods: the lookup is the same, but the Border
            // becomes the target.
            T parent = b.GetParentFromComposite<T>();
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K childk = (K)childdict[key2];
            b.SetBinding(depPropertyOnBorder, new Binding { Source = childk, Path = new PropertyPath(depPropertyOnKThatBorderBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the Border-to-child binding.
        /// </summary>
        public static void DataBindBordersPropertyToOneChilds<K, T>(this Border b, string key, int rowK, int columnK, DP depPropertyOnBorder, DP depPropertyOnKThatBorderBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            T parent = b.GetParentFromComposite<T>();
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K childk = (K)childdict[key2];
            b.SetBinding(depPropertyOnBorder, new Binding { Source = childk, Path = new PropertyPath(depPropertyOnKThatBorderBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Border to FE
        public static void DataBindBordersPropertyToFE<FE>(this Border border, FrameworkElement fe, DP depPropertyOnBorder, DP depPropertyOnFEThatBorderBindsTo, UST uSourceTrigger, DM bMode) where FE : FrameworkElement
        {
            // The Source is fe cast to FE with as, so FE only narrows the declared type. If fe is
            // not an FE, the Source becomes null instead of an exception being thrown.
            border.SetBinding(depPropertyOnBorder, new Binding { Source = fe as FE, Path = new PropertyPath(depPropertyOnFEThatBorderBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the Border-to-element binding; the same as-cast applies to fe.
        /// </summary>
        public static void DataBindBordersPropertyToFE<FE>(this Border border, FrameworkElement fe, DP depPropertyOnBorder, DP depPropertyOnFEThatBorderBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where FE : FrameworkElement
        {
            border.SetBinding(depPropertyOnBorder, new Binding { Source = fe as FE, Path = new PropertyPath(depPropertyOnFEThatBorderBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Child, FE
        public static InnerChain<T> DataBindOneChildsPropertyToFE<K,FE,T>(this InnerChain<T> chain, int rowK, int columnK, FrameworkElement fe, DP depPropertyOnK, DP depPropertyOnFEThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where FE : FrameworkElement where T : FrameworkElement
        {
            // Deferred child-to-element binding. The lambda captures the reference to fe, so it
            // binds to that same element whenever the chain runs it.
            chain.Item3.Add((container) => {
                container.DataBindOneChildsPropertyToFE<K, FE, T>(chain.Item2, rowK, columnK, fe, depPropertyOnK, depPropertyOnFEThatKBindsTo, uSourceTrigger, bMode);
                return container;
            });
            return chain;
        }
        /// <summary>
        /// Looks up the child as the other ContentControl overloads do, but the source is an
        /// element supplied by the caller rather than part of the composite.
        /// </summary>
        public static void DataBindOneChildsPropertyToFE<K, FE, T>(this ContentControl chain, string key, int rowK, int columnK, FrameworkElement fe, DP depPropertyOnK, DP depPropertyOnFEThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where FE : FrameworkElement where T : FrameworkElement
        {
            T parent = chain.GetTFromChildContentControl<T>();
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K childk = (K)childdict[key2];
            // The child is the target. The source is fe as FE, which is null when fe is not of
            // type FE.
            childk.SetBinding(depPropertyOnK, new Binding { Source = fe as FE, Path = new PropertyPath(depPropertyOnFEThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Deferred converter variant of the child-to-element binding.
        /// </summary>
        public static InnerChain<T> DataBindOneChildsPropertyToFE<K, FE,T>(this InnerChain<T> chain, int rowK, int columnK, FrameworkElement fe, DP depPropertyOnK, DP depPropertyOnFEThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where FE : FrameworkElement where T : FrameworkElement
        {
            chain.Item3.Add((container) => {
                container.DataBindOneChildsPropertyToFE<K, FE, T>(chain.Item2, rowK, columnK, fe, depPropertyOnK, depPropertyOnFEThatKBindsTo, uSourceTrigger, bMode, converter);
                return container;
            });
            return chain;
        }
        /// <summary>
        /// Converter twin of the ContentControl child-to-element overload.
        /// </summary>
        public static void DataBindOneChildsPropertyToFE<K, FE, T>(this ContentControl chain, string key, int rowK, int columnK, FrameworkElement fe, DP depPropertyOnK, DP depPropertyOnFEThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where FE : FrameworkElement where T : FrameworkElement
        {
            T parent = chain.GetTFromChildContentControl<T>();
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K childk = (K)childdict[key2];
            childk.SetBinding(depPropertyOnK, new Binding { Source = fe as FE, Path = new PropertyPath(depPropertyOnFEThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        /// <summary>
        /// Overload for a child already in hand. No parent, dictionary or key is involved, so it
        /// works on any FrameworkElement, whether it is inside a composite or not.
        /// </summary>
        public static void DataBindOneChildsPropertyToFE<K, FE>(this K child, FrameworkElement fe, DP depPropertyOnK, DP depPropertyOnFEThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where FE : FrameworkElement
        {
            child.SetBinding(depPropertyOnK, new Binding { Source = fe as FE, Path = new PropertyPath(depPropertyOnFEThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the direct child-to-element binding.
        /// </summary>
        public static void DataBindOneChildsPropertyToFE<K,FE>(this K child,  FrameworkElement fe, DP depPropertyOnK, DP depPropertyOnFEThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where FE : FrameworkElement
        {
            child.SetBinding(depPropertyOnK, new Binding { Source = fe as FE, Path = new PropertyPath(depPropertyOnFEThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        //Border, DependencyObject
        public static void DataBindBordersPropertyToDepObj(this Border border, DO depObj, DP depPropertyOnBorder, DP depPropertyOnDObjThatBorderBindsTo, UST uSourceTrigger, DM bMode)
        {
            // Accepts any DependencyObject as the source, not only FrameworkElements, and binds
            // without any lookup.
            border.SetBinding(depPropertyOnBorder, new Binding { Source = depObj, Path = new PropertyPath(depPropertyOnDObjThatBorderBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the Border-to-DependencyObject binding.
        /// </summary>
        public static void DataBindBordersPropertyToDepObj(this Border border,  DO depObj, DP depPropertyOnBorder, DP depPropertyOnDObjThatBorderBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter)
        {
            border.SetBinding(depPropertyOnBorder, new Binding { Source = depObj, Path = new PropertyPath(depPropertyOnDObjThatBorderBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }


        //Child, DependencyObject
        public static InnerChain<T> DataBindOneChildsPropertyToDepObj<K, T>(this InnerChain<T> chain, int rowK, int columnK, DO depObj, DP depPropertyOnK, DP depPropertyOnDObjThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where T : FrameworkElement
        {
            // Deferred child-to-DependencyObject binding; the captured depObj reference is used
            // when the chain runs the lambda.
            chain.Item3.Add((container) => {
                container.DataBindOneChildsPropertyToDepObj<K, T>(chain.Item2, rowK, columnK, depObj, depPropertyOnK, depPropertyOnDObjThatKBindsTo, uSourceTrigger, bMode);
                return container;
            });
            return chain;
        }
        /// <summary>
        /// Resolves the child from the parent's dictionary and binds it to a caller-supplied
        /// DependencyObject, which need not belong to the composite.
        /// </summary>
        public static void DataBindOneChildsPropertyToDepObj<K, T>(this ContentControl chain, string key, int rowK, int columnK, DO depObj, DP depPropertyOnK, DP depPropertyOnDObjThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement where T : FrameworkElement
        {
            T parent = chain.GetTFromChildContentControl<T>();
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K childk = (K)childdict[key2];
            // The child is the target and depObj the source; depObj is passed straight to the
            // Binding, with no cast.
            childk.SetBinding(depPropertyOnK, new Binding { Source = depObj, Path = new PropertyPath(depPropertyOnDObjThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        public static InnerChain<T> DataBindOneChildsPropertyToDepObj<K, T>(this InnerChain<T> chain, int rowK, int columnK, DO depObj, DP depPropertyOnK, DP depPropertyOnDObjThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            chain.Item3.Add((container) => {
                container.DataBindOneChildsPropertyToDepObj<K, T>(chain.Item2, rowK, columnK, depObj, depPropertyOnK, depPropertyOnDObjThatKBindsTo, uSourceTrigger, bMode, converter);
                return container;
            });
            return chain;
        }
        /// <summary>
        /// Converter twin of the ContentControl child-to-DependencyObject overload.
        /// </summary>
        public static void DataBindOneChildsPropertyToDepObj<K, T>(this ContentControl chain, string key, int rowK, int columnK, DO depObj, DP depPropertyOnK, DP depPropertyOnDObjThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement where T : FrameworkElement
        {
            T parent = chain.GetTFromChildContentControl<T>();
            Dictionary<string, O> childdict = parent.GetChildLookupDictionary<T>();
            string k = "_" + rowK + "_" + columnK;
            string key2 = key + k;
            K childk = (K)childdict[key2];
            childk.SetBinding(depPropertyOnK, new Binding { Source = depObj, Path = new PropertyPath(depPropertyOnDObjThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }

        /// <summary>
        /// Direct overload taking the child itself. K is inferred from the receiver, so callers do
        /// not need to name it.
        /// </summary>
        public static void DataBindOneChildsPropertyToDepObj<K>(this K child, DO depObj, DP depPropertyOnK, DP depPropertyOnDObjThatKBindsTo, UST uSourceTrigger, DM bMode) where K : FrameworkElement
        {
            child.SetBinding(depPropertyOnK, new Binding { Source = depObj, Path = new PropertyPath(depPropertyOnDObjThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger });
        }
        /// <summary>
        /// Converter variant of the direct child-to-DependencyObject binding.
        /// </summary>
        public static void DataBindOneChildsPropertyToDepObj<K>(this K child, DO depObj, DP depPropertyOnK, DP depPropertyOnDObjThatKBindsTo, UST uSourceTrigger, DM bMode, IValueConverter converter) where K : FrameworkElement
        {
            child.SetBinding(depPropertyOnK, new Binding { Source = depObj, Path = new PropertyPath(depPropertyOnDObjThatKBindsTo), Mode = bMode, UpdateSourceTrigger = uSourceTrigger, Converter = converter });
        }
        #endregion
    }
}
