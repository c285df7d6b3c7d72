using System.Globalization;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Floating-point editor of NumberEditorDialog.
    /// </summary>
    public class EditorDouble : EditorNumber
    {
        public double Min { get; set; }
        public double Max { get; set; }

        /// <summary>
        /// Number of decimals SetValue shows.
        /// </summary>
        public int Digits { get; set; }

        public void SetValue(double value)
        {
            ShowText(value.ToString("F" + Digits, CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Reads the text. False when it is not a number.
        /// </summary>
        public bool GetValue(out double value)
        {
            return double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        public bool IsValidRange(double v)
        {
            return Min <= v && v <= Max;
        }
    }
}
