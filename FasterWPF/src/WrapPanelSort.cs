/*
 * Sort arguments for WrapPanelParent. SortDataType chooses the sorter and default value for the
 * first sort level, and SortDataType2 does the same for the second level of a two-level sort. The
 * one-argument constructor leaves SortDataType2 at the enum's default value.
 */
using System.Windows.Controls;

namespace FasterWPF
{
    public class WrapPanelSort : CommonExt.ISortArgs
    {
        private CommonExt.SortDataType _sortDataType;

        public CommonExt.SortDataType SortDataType
        {
            get
            {
                return _sortDataType;
            }
            set
            {
                _sortDataType = value;
            }
        }

        private CommonExt.SortDataType _sortDataType2;

        public CommonExt.SortDataType SortDataType2
        {
            get
            {
                return _sortDataType2;
            }
            set
            {
                _sortDataType2 = value;
            }
        }

      
        public WrapPanelSort(CommonExt.SortDataType sortDataType)
        {
            this.SortDataType = sortDataType;
        }

        /// <summary>
        /// Use this constructor for BeforeSortCollection1Then2 so that both levels get an explicit
        /// data type.
        /// </summary>
        public WrapPanelSort(CommonExt.SortDataType sortDataType, CommonExt.SortDataType sortDataType2)
        {
            this.SortDataType = sortDataType;
            this.SortDataType2 = sortDataType2;
        }
    }
}
