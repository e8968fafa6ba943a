/*
 * Holds two fixed GUID-format strings as public static fields.
 */
namespace FasterWPFDemo
{
    public static class ListBoxItemGuids
    {
        public static string ItemA = "A4525F82-6F1A-5973-B5F8-251635D4564F";
        public static string ItemB = "967AB79E-81E2-790C-8E84-DF01643C6D77";
    }
}
