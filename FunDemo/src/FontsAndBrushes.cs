/*
 * Holds shared, read-only font settings and brushes for the demo UI. Each one is built once, when
 * the class is first used, either through FasterWPF helper calls or a FontSettings initializer, so
 * every caller gets the same instance.
 */
using System.Windows;
using System.Windows.Media;
using static FasterWPF.FontExt;
using static FasterWPF.BrushExt;
using FasterWPF;

namespace FunDemo
{
    public static class FontsAndBrushes
    {
        /// <summary>
        /// The before and after settings are both Segoe UI Normal and differ only in size (15 to
        /// 17) and weight (Bold to ExtraBold).
        /// </summary>
        public static FontSettings before { get; } = CreateFont("Segoe UI", 15, FontWeights.Bold, FontStyles.Normal);
        public static FontSettings after { get; } = CreateFont("Segoe UI", 17, FontWeights.ExtraBold, FontStyles.Normal);
        public static FontSettings createCalibri17Bold { get; } = new FontSettings() { FontFamily = "Calibri", FontSize = 17, FontStyle = FontStyles.Normal, FontWeight = FontWeights.Bold };
        public static FontSettings createCalibri16Normal { get; } = new FontSettings() { FontFamily = "Calibri", FontSize = 16, FontStyle = FontStyles.Normal, FontWeight = FontWeights.Bold };

        public static Brush navyBrush { get; } = CreateSolidColorBrushFromString("#FF002050");
        public static Brush lightBlueBrush { get; } = CreateSolidColorBrushFromRGB(237, 255, 255, 100);

    }
}
