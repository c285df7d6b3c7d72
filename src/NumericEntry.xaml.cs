using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Agilent.ModularInstruments.Common.Sfp
{
    public partial class NumericEntry : UserControl
    {

        public delegate void EditChangedEventHandler(int editState);
        public event EditChangedEventHandler EditListener;
        public const Int32 EDIT_BEGIN = 0;
        public const Int32 EDIT_END = 1;
        /// <summary>
        /// This is set by ValueChangeCallback and cleared only by reading HasChanged.
        /// </summary>
        private bool mHasChanged = false;

        public NumericEntry()
        {
            InitializeComponent();
            // The text box is given its owner right after the XAML parts exist, before any
            // property on this control is set. The forwarding properties below reach into
            // mEntryTextBox and depend on it.
            this.mEntryTextBox.SetNumericEntry(this);
        }


        /// <summary>EventHandler for Min button</summary>
        /// <param name="sender">instantiator of the event</param>
        /// <param name="e">unused event args</param>
        private void OnMinButtonClick(object sender, RoutedEventArgs e)
        {
            // user has clicked the Min button so do the button action
            this.mEntryTextBox.ProcessButton(SpecialButtons.MinButton);
       }///OnMinButtonClick

        /// <summary>EventHandler for Down button</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDownButtonClick(object sender, RoutedEventArgs e)
        {
            // user has clicked the Dwon button so do the button action
            this.mEntryTextBox.ProcessButton(SpecialButtons.DownButton);

       }///OnDownButtonClick

        /// <summary>EventHandler for Zero Buttons</summary>
        /// <param name="sender">instantiator of the event</param>
        /// <param name="e">unused event args</param>
        private void OnZeroButtonClick(object sender, RoutedEventArgs e)
        {
            // user has clicked the Zero button so do the button action
            this.mEntryTextBox.ProcessButton(SpecialButtons.ZeroButton);

        }///OnZeroButtonClick

        /// <summary>EventHandler for Up and Down Buttons</summary>
        /// <param name="sender">instantiator of the event</param>
        /// <param name="e">unused event args</param>
        private void OnUpButtonClick(object sender, RoutedEventArgs e)
        {
            // user has clicked the Up button so do the button action
            this.mEntryTextBox.ProcessButton(SpecialButtons.UpButton);

        }///OnUpButtonClick

        /// <summary>EventHandler for Max button</summary>
        /// <param name="sender">instantiator of the event</param>
        /// <param name="e">unused event args</param>
        private void OnMaxButtonClick(object sender, RoutedEventArgs e)
        {
            // user has clicked the Max button so do the button action
            this.mEntryTextBox.ProcessButton(SpecialButtons.MaxButton);

        }///OnMaxButtonClick

        /// <summary>
        /// Each wheel notch steps once, whatever the size of Delta. A delta of 0 does nothing and
        /// leaves the event unhandled, so it can bubble to a scrolling parent.
        /// </summary>
        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta < 0)
            {
                    // The wheel routes through the same path as the down and up buttons, so range
                    // limits and formatting apply equally.
                    mEntryTextBox.ProcessButton(SpecialButtons.DownButton);
                e.Handled = true;
            }
            if (e.Delta > 0)
            {
                    mEntryTextBox.ProcessButton(SpecialButtons.UpButton);
                e.Handled = true;
            }
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Matching on the type name selects the whole entry when the double-click lands on any
            // element whose type name contains "Text". Clicks on the buttons are left unhandled.
            if (e.OriginalSource.GetType().Name.Contains("Text"))
            {
                this.mEntryTextBox.SelectAll();
                e.Handled = true;
            }
        }

        //**************************************************************************
        // Property:
        //         public bool HasMinButton
        //         public bool HasMaxButton
        //         public bool HasZeroButton
        //         public bool HasSmallButtons
        //
        // Purpose:
        //         Sets or returns the hasMaxButton state.  When true, the Max Button is displayed
        //
        // Inputs:
        //         bool - true if Max Button is to be displayed
        //                false if it is not
        //
        // Outputs:
        //         bool - true if Max Button is currently displayed
        //               false if it is not
        //
        //**************************************************************************
        public bool HasMinButton
        {
            get
            {
                // The getter reports true only for Visible. A button hidden by other means, such
                // as Hidden, reads as false.
                if (mMinButton.Visibility == Visibility.Visible)
                    return true;
                else
                    return false;
            }
            set
            {
                if (value)
                    mMinButton.Visibility = Visibility.Visible;
                else
                    mMinButton.Visibility = Visibility.Collapsed;
            }
        }
        public bool HasMaxButton
        {
            get
            {
                if (mMaxButton.Visibility == Visibility.Visible)
                    return true;
                else
                    return false;
            }
            set
            {
                if (value)
                    mMaxButton.Visibility = Visibility.Visible;
                else
                    mMaxButton.Visibility = Visibility.Collapsed;
            }

            
        }///HasMaxButton


        public bool HasZeroButton
        {
            get
            {
                if (mZeroButton.Visibility == Visibility.Visible)
                    return true;
                else
                    return false;
            }
            set
            {
                if (value == true)
                    mZeroButton.Visibility = Visibility.Visible;
                else
                    mZeroButton.Visibility = Visibility.Collapsed;
            }

            
        }///HasZeroButton


        public bool HasSmallButtons
        {
            get
            {
                if (mSmallButtons.Visibility == Visibility.Visible)
                    return true;
                else
                    return false;
            }
            set
            {
                // The small buttons and the full-size up/down pair are mutually exclusive. Both
                // share the same click handlers, so stepping behaves identically either way.
                if (value == true)
                {
                    // small buttons
                    this.mSmallButtons.Visibility = Visibility.Visible;

                    // normal buttons will not be displayed
                    this.mUpBtn.Visibility = Visibility.Collapsed;
                    this.mDownBtn.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // small buttons
                    this.mSmallButtons.Visibility = Visibility.Collapsed;

                    // normal buttons will be displayed
                    this.mUpBtn.Visibility = Visibility.Visible;
                    this.mDownBtn.Visibility = Visibility.Visible;
                }

            }

        }///HasSmallButtons

        //**************************************************************************
        // Property:
        //         public List<UnitMultiplier> UnitList
        //
        // Purpose:
        //         The list of units for display.  Normally something like this
        //               "r"  - revolutions
        //               "rpm"- revolutions per minute
        //               "M"  - mega units
        //
        // Inputs:
        //         List<UnitMultiplier> - called by the controls setter method
        //
        // Outputs:
        //         List<UnitMultiplier> - returned by the controls getter method
        //
        //**************************************************************************
        public List<UnitMultiplier> UnitList
        {
            set
            {
                // The properties from here to IsPerDiv store nothing on this control and pass
                // straight through to the text box, which holds the state.
                this.mEntryTextBox.UnitList = value;
            }
            get
            {
                return this.mEntryTextBox.UnitList;
            }

        }///UnitList

        //**************************************************************************
        // Property:
        //         public bool ShowAllDigits
        //
        // Purpose:
        //         Sets or gets the ShowAllDigits Property
        //
        //         ShowAllDigits is TRUE when the control would like to display the
        //		   value however it is to be shown, with no rounding.  In other words,
        //										123.015 would show as 123.015
        //
        // Inputs:
        //         bool - True if control is to show all digits as shown above
        //                False if the control is to round based on its current setting
        //
        // Outputs:
        //         bool - True if control is showing all digits as shown above
        //                False if the control is rounding based on its current setting
        //
        //**************************************************************************
        public bool ShowAllDigits
        {
            set
            {
                this.mEntryTextBox.ShowAllDigits = value;
            }
            get
            {
                return this.mEntryTextBox.ShowAllDigits;
            }

        }///ShowAllDigits

        //**************************************************************************
        // Property:
        //         public int Digits
        //
        // Purpose:
        //         Sets or gets the Digits Property
        //         This is the minimum number of digits to the right of the decimal that
        //         the control will display.
        //
        // Inputs:
        //         int - number of required digits to the right of the decimal place.
        //               called from the Digits setter method
        //
        // Outputs:
        //         int - number of required digits to the right of the decimal place.
        //               called from the Digits getter method
        //
        //**************************************************************************
        public int Digits
        {
            set
            {
                this.mEntryTextBox.Digits = value;
            }
            get
            {
                return this.mEntryTextBox.Digits;
            }

        }///Digits

        //**************************************************************************
        // Property:
        //         public double Resolution
        //
        // Purpose:
        //         Sets or gets the Resolution Property.  Resolution is the value of the
        //         least significant digit.  For example, if you would like your number
        //         to  display 5.3 because there is no number smaller than that, set the
        //         resolution to .0005
        //
        // Inputs:
        //         double - Resolution in double form
        //
        // Outputs:
        //         double - Resolution in double form
        //
        //**************************************************************************
        public double Resolution
        {
            set
            {
                this.mEntryTextBox.Resolution = value;
            }
            get
            {
                return this.mEntryTextBox.Resolution;
            }

        }///Resolution

        //**************************************************************************
        // Property:
        //         public UnitMultiplier DisplayUnits
        //
        // Purpose:
        //         Sets or gets the units in which the control displays its value.
        //
        // Inputs:
        //         UnitMultiplier - the units that the control will display
        //
        // Outputs:
        //         UnitMultiplier - the units that the control is displaying
        //
        //**************************************************************************
        public UnitMultiplier DisplayUnits
        {
            set
            {
                this.mEntryTextBox.DisplayUnits = value;
            }
            get
            {
                return this.mEntryTextBox.DisplayUnits;
            }

        }///DisplayUnits

        //******************************************************************************
        // NAME
        //     IsPerDiv - gets or sets the per-division display state of the entry box
        //
            public bool IsPerDiv
            {
                get
                {
                    return this.mEntryTextBox.IsPerDiv;
                }

                set
                {
                    this.mEntryTextBox.IsPerDiv = value;
                }
            }

        //**************************************************************************
        // Property:
        //         public bool HasChanged
        //
        // Purpose:
        //         Returns the current state of the HasChanged flag.  Once read, the flag
        //         will be set to false.  The flag is set to true when the value
        //         changes.
        //
        //         The flag is set false when created, or when the getter is called
        //
        // Outputs:
        //         bool - returns the current state of the hasChanged flag.
        //
        //**************************************************************************
        public bool HasChanged
        {
            get
            {
                // Reading this property clears the flag, so only one caller sees each change. A
                // debugger watch or a second reader will consume it.
                bool hasChanged = this.mHasChanged;
                this.mHasChanged = false;

                return hasChanged;

            }///HasChanged

        }///HasChanged

        /// <summary>
        /// Name of the not-editable field that has this control
        /// attached. Optional
        /// May be useful for diagnostic oerations.
        /// </summary>
        public string FieldName{get; set;}

        /// <summary>
        /// The default is 0. Coercion against Min and Max happens on every set, before
        /// ValueChangeCallback runs.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
            "Value",
            typeof(double),
            typeof(NumericEntry),
            new UIPropertyMetadata(
            (double)0,
            new PropertyChangedCallback(ValueChangeCallback),
            new CoerceValueCallback(ValueCoerceCallback)));
        public double Value
        {
            // Writing the dependency property first lets coercion clamp it into [Min, Max], and
            // the cached val and eventValueChanged receive the coerced value. For example, with
            // Max = 10, setting 15 stores 10 in the property and eventValueChanged reports 10 once.
            set { SetValue(ValueProperty, value); if (val != Value) { if (eventValueChanged != null) { eventValueChanged(Value); } val = Value; } }
            get { return (double)GetValue(ValueProperty); }
        }
        /// <summary>
        /// This holds the last coerced value that the Value setter reported. It is used only to
        /// suppress duplicate eventValueChanged notifications.
        /// </summary>
        private double val = 0;
        public event valueChanged eventValueChanged;
        private static void ValueChangeCallback(
                DependencyObject source,
                DependencyPropertyChangedEventArgs e)
        {
            double nValue = (double)e.NewValue;
            NumericEntry numEntry = source as NumericEntry;
            if (numEntry != null)
            {
                // The text box is reformatted from the coerced value, so the displayed text always
                // lies within [Min, Max] even when the caller asked for more.
                numEntry.mEntryTextBox.FormatEntry(nValue);
                // Reentering the Value setter from the change callback stores the same value
                // again, so WPF raises no second change callback. The setter still fires
                // eventValueChanged when the cached val differs, so programmatic and bound changes
                // reach that event too.
                numEntry.Value = nValue;
                // This flag is set on every property change. It stays set until HasChanged is next
                // read, so several changes between reads collapse into one true.
                numEntry.mHasChanged = true;
                if (numEntry.EditListener != null)
                {
                    // Every committed value change reports EDIT_END, including changes made in
                    // code or caused by moving Min or Max. EDIT_BEGIN is never raised in this
                    // file.
                    numEntry.EditListener(EDIT_END);
                }
            }
        }

        /// <summary>
        /// The comparison with Max comes first, so if Min is set above Max the value ends up at
        /// Max. Bounds are read from the owner at coercion time, and changing them later does not
        /// re-coerce the value automatically.
        /// </summary>
        private static object ValueCoerceCallback(
                DependencyObject sender,
                Object data)
        {
            double dataDouble = (double)data;
            NumericEntry owner = sender as NumericEntry;
            if (owner != null)
            {
                // NaN fails both comparisons and passes through unclamped.
                if (dataDouble > owner.Max) dataDouble = owner.Max;
                else if (dataDouble < owner.Min) dataDouble = owner.Min;
            }
            return dataDouble;
        }

        /// <summary>
        /// The default bounds are the full double range, so an entry with no Min or Max set is
        /// effectively unclamped.
        /// </summary>
        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register(
            "Min",
            typeof(double),
            typeof(NumericEntry),
            new UIPropertyMetadata(
            double.MinValue,
            new PropertyChangedCallback(MinChangeCallback)));

        public double Min
        {
            set { SetValue(MinProperty, value); }
            get { return (double)GetValue(MinProperty); }
        }

        /// <summary>
        /// Raising Min above the current Value pushes Value up to the new Min. That raises the
        /// value-changed path and EDIT_END. Lowering Min leaves Value alone.
        /// </summary>
        private static void MinChangeCallback(
                DependencyObject source,
                DependencyPropertyChangedEventArgs e)
        {
            double nValue = (double)e.NewValue;
            NumericEntry numEntry = source as NumericEntry;
            if (numEntry != null && numEntry.Value < nValue)
                numEntry.Value = nValue;
        }

        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register(
            "Max",
            typeof(double),
            typeof(NumericEntry),
            new UIPropertyMetadata(
            double.MaxValue,
            new PropertyChangedCallback(MaxChangeCallback)));

        public double Max
        {
            set { SetValue(MaxProperty, value); }
            get { return (double)GetValue(MaxProperty); }
        }

        /// <summary>
        /// Lowering Max below the current Value pulls Value down to the new Max, with the same
        /// notifications as a user edit. Raising Max leaves Value alone.
        /// </summary>
        private static void MaxChangeCallback(
                DependencyObject source,
                DependencyPropertyChangedEventArgs e)
        {
            double nValue = (double)e.NewValue;
            NumericEntry numEntry = source as NumericEntry;
            if (numEntry != null && numEntry.Value > nValue)
                numEntry.Value = nValue;
        }
    }
}
