using System.Globalization;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Whole-number editor of NumberEditorDialog.
    /// </summary>
    public class EditorInt : EditorNumber
    {
        public int Min { get; set; }
        public int Max { get; set; }

        public void SetValue(int value)
        {
            ShowText(value.ToString(CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Reads the text. False when it is not a whole number.
        /// </summary>
        public bool GetValue(out int value)
        {
            return int.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value);
        }

        public bool IsValidRange(int v)
        {
            return Min <= v && v <= Max;
        }
    }
}
