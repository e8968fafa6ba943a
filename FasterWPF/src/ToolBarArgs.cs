/*
 * Empty argument class for toolbar additions; it carries no data.
 */
namespace FasterWPF
{
    public class ToolBarArgs
    {
        public ToolBarArgs()
        {
        }
    }
}
