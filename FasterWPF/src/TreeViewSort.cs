/*
 * Implements CommonExt.ISortArgs by holding one or two CommonExt.SortDataType values, which
 * callers pick through the chosen constructor and can later change through the properties.
 */
using System.Windows.Controls;


namespace FasterWPF
{
    public class TreeViewSort : CommonExt.ISortArgs
    {
        /// <summary>
        /// With this overload SortDataType2 is never assigned and keeps the enum's default, the
        /// member whose underlying value is zero.
        /// </summary>
        public TreeViewSort(CommonExt.SortDataType sortDataType)
        {
            this.SortDataType = sortDataType;
        }

        /// <summary>
        /// Both values are stored as given; equal values are allowed.
        /// </summary>
        public TreeViewSort(CommonExt.SortDataType sortDataType, CommonExt.SortDataType sortDataType2)
        {
            this.SortDataType = sortDataType;
            this.SortDataType2 = sortDataType2;
        }

        private CommonExt.SortDataType sortDataTypeValue;
        private CommonExt.SortDataType sortDataType2Value;

        public CommonExt.SortDataType SortDataType
        {
            get
            {
                return sortDataTypeValue;
            }
            set
            {
                sortDataTypeValue = value;
            }
        }
        public CommonExt.SortDataType SortDataType2
        {
            get
            {
                return sortDataType2Value;
            }
            set
            {
                sortDataType2Value = value;
            }
        }

    }



}
