using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// The text box of a NumericEntry. It shows the owner's Value in DisplayUnits, steps it for the
    /// buttons and the wheel, and reads typed text back into it. Min and Max are left to the
    /// owner's coercion.
    /// </summary>
    public class EntryTextBox : TextBox
    {
        private NumericEntry mOwner;
        private List<UnitMultiplier> mUnitList = new List<UnitMultiplier>();
        private bool mShowAllDigits = false;
        private int mDigits = 0;
        private double mResolution = 0;
        private UnitMultiplier mDisplayUnits = UnitMultiplier.UNIT_NONE;
        private bool mIsPerDiv = false;

        /// <summary>
        /// Sets the control whose Value, Min and Max this box shows and sets, and shows its value.
        /// </summary>
        public void SetNumericEntry(NumericEntry owner)
        {
            mOwner = owner;
            ShowValue();
        }

        /// <summary>
        /// Units that may be typed after the number.
        /// </summary>
        public List<UnitMultiplier> UnitList
        {
            get
            {
                return mUnitList;
            }
            set
            {
                mUnitList = value;
                ShowValue();
            }
        }

        /// <summary>
        /// When true, the value is not rounded to Resolution.
        /// </summary>
        public bool ShowAllDigits
        {
            get
            {
                return mShowAllDigits;
            }
            set
            {
                mShowAllDigits = value;
                ShowValue();
            }
        }

        /// <summary>
        /// Minimum number of decimals shown.
        /// </summary>
        public int Digits
        {
            get
            {
                return mDigits;
            }
            set
            {
                mDigits = value;
                ShowValue();
            }
        }

        /// <summary>
        /// Step and rounding size in base units, as Value is. 0 means none.
        /// </summary>
        public double Resolution
        {
            get
            {
                return mResolution;
            }
            set
            {
                mResolution = value;
                ShowValue();
            }
        }

        public UnitMultiplier DisplayUnits
        {
            get
            {
                return mDisplayUnits;
            }
            set
            {
                mDisplayUnits = value;
                ShowValue();
            }
        }

        /// <summary>
        /// When true, "/div" follows the units.
        /// </summary>
        public bool IsPerDiv
        {
            get
            {
                return mIsPerDiv;
            }
            set
            {
                mIsPerDiv = value;
                ShowValue();
            }
        }

        /// <summary>
        /// Shows a base-unit value in DisplayUnits, with at least Digits decimals.
        /// </summary>
        public void FormatEntry(double value)
        {
            if (!mShowAllDigits && mResolution > 0)
            {
                // Round in base units, the same units as the step.
                value = Math.Round(value / mResolution) * mResolution;
            }
            double shown = value / mDisplayUnits.Multiplier;

            // Digits zeros are always written; the # places show any further decimals.
            string format = "0." + new string('0', mDigits) + new string('#', 15);
            string text = shown.ToString(format, CultureInfo.CurrentCulture);
            if (!string.IsNullOrEmpty(mDisplayUnits.DisplayUnits))
            {
                text += " " + mDisplayUnits.DisplayUnits;
            }
            if (mIsPerDiv)
            {
                text += "/div";
            }
            Text = text;
        }

        /// <summary>
        /// Sets the owner's Value for a button. The owner's coercion keeps it within Min and Max.
        /// </summary>
        public void ProcessButton(SpecialButtons button)
        {
            double step = mResolution > 0 ? mResolution : mDisplayUnits.Multiplier;
            switch (button)
            {
                case SpecialButtons.UpButton:
                    mOwner.Value = mOwner.Value + step;
                    break;
                case SpecialButtons.DownButton:
                    mOwner.Value = mOwner.Value - step;
                    break;
                case SpecialButtons.MinButton:
                    mOwner.Value = mOwner.Min;
                    break;
                case SpecialButtons.MaxButton:
                    mOwner.Value = mOwner.Max;
                    break;
                case SpecialButtons.ZeroButton:
                    mOwner.Value = 0;
                    break;
                case SpecialButtons.NoAction:
                    break;
            }
        }

        /// <summary>
        /// Enter reads the text; Escape puts the owner's value back.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ReadEntry();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                ShowValue();
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            ReadEntry();
        }

        private void ShowValue()
        {
            FormatEntry(mOwner.Value);
        }

        /// <summary>
        /// Reads the text as a number, optionally followed by a unit from UnitList, into the
        /// owner's Value. A typed unit becomes DisplayUnits. Text that is not a number is replaced
        /// by the owner's value.
        /// </summary>
        private void ReadEntry()
        {
            string text = Text.Trim();
            // Accept the "/div" that FormatEntry writes.
            if (mIsPerDiv && text.EndsWith("/div"))
            {
                text = text.Substring(0, text.Length - "/div".Length);
            }

            double number;
            UnitMultiplier units = mDisplayUnits;
            bool isNumber = double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                || ReadWithUnits(text, StringComparison.Ordinal, out number, out units)
                || ReadWithUnits(text, StringComparison.OrdinalIgnoreCase, out number, out units);
            if (isNumber)
            {
                mDisplayUnits = units;
                mOwner.Value = number * units.Multiplier;
            }
            // The value may not have changed, for example when it is clamped, so show it here.
            ShowValue();
        }

        /// <summary>
        /// True when the text is a number followed by the DisplayUnits text of a unit in UnitList.
        /// </summary>
        private bool ReadWithUnits(string text, StringComparison comparison, out double number, out UnitMultiplier units)
        {
            foreach (UnitMultiplier unit in mUnitList)
            {
                if (text.EndsWith(unit.DisplayUnits, comparison)
                    && double.TryParse(text.Substring(0, text.Length - unit.DisplayUnits.Length),
                        NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                {
                    units = unit;
                    return true;
                }
            }
            number = 0;
            units = null;
            return false;
        }
    }
}
