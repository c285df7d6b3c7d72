/*
 * Modal dialog for editing one number, integer or floating point, in a choice of display units.
 * Each edit overload shows the matching field and sets its range. It then picks the units with
 * setUnits, divides the base-unit value by the multiplier, places the window on screen and blocks
 * in ShowDialog. When the field ends an edit or OK is pressed, doEnd parses the text, multiplies
 * it back into base units and checks the range. It then either stores the value and closes, or
 * shows an error. Callers read HasChanged and the current value after edit returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using Agilent.ModularInstruments.Common.Sfp;
using Agilent.ModularInstruments.Common.Sfp.Properties;

namespace Agilent.ModularInstruments.Common.Sfp
{
    public partial class NumberEditorDialog : BaseDialog
    {

        /// <summary>
        /// These hold the value in display units after edit, and in base units once doEnd accepts a
        /// changed entry.
        /// </summary>
        int currentIntValue;
        double currentDoubleValue;
        /// <summary>
        /// True only when doEnd saw a changed entry or changed units; Cancel resets it to false.
        /// </summary>
        bool hasChanged;
        /// <summary>
        /// Chooses which field and which branch of doEnd are used; each edit overload sets it.
        /// </summary>
        bool editInt;


        /// <summary>
        /// False after a failed parse or range check, which makes doEnd check the entry again even
        /// if nothing has changed since.
        /// </summary>
        bool validData;
        /// <summary>
        /// Set by the SelectedUnits setter and reset at the end of setUnits, so only a unit change
        /// made after setup counts as a change.
        /// </summary>
        bool unitsChanged;
        List<UnitMultiplier> unitList;
        UnitMultiplier selectedUnits;
        // public methods
        public NumberEditorDialog()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            hasChanged = false;
            currentIntValue = 0;

            // Makes the dialog the binding source for its own controls, which setUnits relies on
            // when it refreshes the combo box bindings.
            DataContext = this;

        }

        public void edit(string title, List<UnitMultiplier> theUnitsList, UnitMultiplier units, int value, int min, int max, String firstChars, Point location)
        {
            editInt = true;
            textFieldDouble.Visibility = Visibility.Hidden;
            textFieldInt.Visibility = Visibility.Visible;
            textFieldInt.EditListener += this.EditorListener;

            // doEnd checks this range against the entry after converting it back to base units,
            // and its error text divides the limits by the multiplier to show them in display
            // units.
            textFieldInt.Min = min;
            textFieldInt.Max = max;
            setUnits(theUnitsList, units);
            // The cast truncates toward zero, so a base value that is not a whole multiple of the
            // units loses its fraction. For example, 2500 Hz shown in kHz becomes 2. The value is
            // shown in the units that setUnits selected, which doEnd converts back with.
            currentIntValue = (int)(value / SelectedUnits.Multiplier);
            textFieldInt.SetValue(currentIntValue);
            textFieldInt.Focus();
            textFieldInt.firstChar(firstChars);
            WindowStartupLocation = WindowStartupLocation.Manual;
            // Ensuring that the UI dialogs remain within the limits of the screen
            CheckLocationOnScreen(ref location);
            this.Top = location.Y;
            this.Left = location.X;
            LabelField.Content = title + ":";
            // showDialog blocks until the dialog closes, so the results are ready when edit
            // returns.
            showDialog(" Edit Number");

        }
        /// <summary>
        /// Moves the top-left point up by 35 and pulls it back so that MinWidth and MinHeight fit
        /// inside the virtual screen less a 20-unit margin, then clamps it at the virtual screen's
        /// left and top, which are negative when a monitor lies left of or above the primary one.
        /// That clamp runs last, so on a screen smaller than the dialog the top-left edge stays
        /// visible.
        /// </summary>
        public void CheckLocationOnScreen(ref Point location)
        {
            location.Y -= 35;
            double bottomOverflow = (location.Y + this.MinHeight) - (SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight - 20);
            if (bottomOverflow > 0)
            {
                location.Y -= bottomOverflow;
            }
            // For example, on a virtual screen 1920 wide starting at 0 with MinWidth 300, an X of
            // 1800 gives 2100 minus 1900, an overflow of 200, so X moves to 1600.
            double rightOverflow = (location.X + this.MinWidth) - (SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth - 20);
            if (rightOverflow > 0)
            {
                location.X -= rightOverflow;
            }
            if (location.X < SystemParameters.VirtualScreenLeft)
            {
                location.X = SystemParameters.VirtualScreenLeft;
            }
            if (location.Y < SystemParameters.VirtualScreenTop)
            {
                location.Y = SystemParameters.VirtualScreenTop;
            }
        }
        /// <summary>
        /// Called by the active field with its edit state and by the SelectedUnits setter. The
        /// start of an edit hides the error label, and the end of an edit runs the same check as
        /// OK.
        /// </summary>
        public void EditorListener(int state)
        {
            if (state == EditorNumber.EDIT_BEGIN)
            {
                labelError.Visibility = Visibility.Hidden;
            }
            if (state == EditorNumber.EDIT_END)
            {
                doEnd();
            }

        }

        public void edit(String title, List<UnitMultiplier> theUnitsList, UnitMultiplier units, double value, int digits, double min, double max, String firstChars, Point location)
        {
            editInt = false;
            textFieldInt.Visibility = Visibility.Hidden;
            textFieldDouble.Visibility = Visibility.Visible;
            textFieldDouble.EditListener += this.EditorListener;

            textFieldDouble.Min = min;
            textFieldDouble.Max = max;
            textFieldDouble.Digits = digits;

            setUnits(theUnitsList, units);
            // No truncation here: 2500 Hz shown in kHz becomes 2.5.
            currentDoubleValue = value / SelectedUnits.Multiplier;
            textFieldDouble.SetValue(currentDoubleValue);
            textFieldDouble.Focus();
            textFieldDouble.firstChar(firstChars);
            WindowStartupLocation = WindowStartupLocation.Manual;
            // Ensuring that the UI dialogs remain within the limits of the screen
            CheckLocationOnScreen(ref location);
            this.Top = location.Y;
            this.Left = location.X;
            LabelField.Content = title + ":";
            showDialog(" Edit Number");

        }
        void setUnits(List<UnitMultiplier> theUnitList, UnitMultiplier currentUnits)
        {
            validData = true;
            this.unitList = theUnitList;
            UnitsList = theUnitList;
            bool found = false;

            // With two or more choices the combo box is shown. If currentUnits is not in the list,
            // the first entry is selected and a debug message is printed.
            if (theUnitList.Count > 1)
            {
                comboBoxUnits.Visibility = Visibility.Visible;
                labelUnits.Visibility = Visibility.Hidden;
                // The combo box read its bindings when DataContext was set; these properties raise
                // no change notification, so the list and then the selection are read again.
                comboBoxUnits.GetBindingExpression(System.Windows.Controls.ComboBox.ItemsSourceProperty).UpdateTarget();
                foreach (UnitMultiplier u in theUnitList)
                {
                    if (currentUnits == u)
                    {
                        SelectedUnits = u;
                        found = true;
                    }
                }
                if (found == false)
                {
                    SelectedUnits = theUnitList[0];
                    Debug.Print("NumberEditorDialog, setUnits(), Specified display units are not in units list");
                }
                comboBoxUnits.GetBindingExpression(System.Windows.Controls.ComboBox.SelectedItemProperty).UpdateTarget();
            }
            else
            {
                if (theUnitList.Count == 1)
                {
                    SelectedUnits = currentUnits;
                }
                else
                {
                    // With an empty list no scaling is applied, yet the label still shows the name
                    // of currentUnits.
                    SelectedUnits = UnitMultiplier.UNIT_NONE;
                }
                labelUnits.Content = currentUnits.DisplayUnits;
                labelUnits.Visibility = Visibility.Visible;
                comboBoxUnits.Visibility = Visibility.Collapsed;
            }
            unitsChanged = false;
        }

        void showDialog(string title)
        {
            this.SetTitle(title);
            ShowDialog();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel leaves the current values as edit set them and reports no change.
            hasChanged = false;
            Close();
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            doEnd();
        }
        void doEnd()
        {
            // The multiplier is read once, so the conversion and the error text both use the units
            // selected when the entry is accepted.
            double multiplier = SelectedUnits.Multiplier;
            // The generic invalid-data text is set first and stays if parsing fails; a failed
            // range check replaces it.
            labelError.Content = Sfp.Properties.Resources.TextEditorInvalidData;
            if (editInt == true)
            {
                hasChanged = textFieldInt.HasChanged || unitsChanged;
                // When the entry is unchanged and the data is valid, the parse is skipped and the
                // dialog just closes.
                if (hasChanged || !validData)
                {
                    int newValue;
                    validData = textFieldInt.GetValue(out newValue);
                    if (validData)
                    {
                        // The cast truncates toward zero: 1500 entered in ms, multiplier 0.001,
                        // gives 1.5 and is stored as 1.
                        newValue = (int)(newValue * multiplier);
                        if (textFieldInt.IsValidRange(newValue))
                        {
                            currentIntValue = newValue;
                            validData = true;
                        }
                        else
                        {
                            String errorMessage;

                            try
                            {
                                // Shows the range in display units; for example, Min 0 and Max
                                // 1000000 shown in kHz appear as (0:1000 kHz).
                                errorMessage = Sfp.Properties.Resources.TextEditorValueOutOfRange + " (" + textFieldInt.Min / multiplier + ":" + textFieldInt.Max / multiplier + " " + SelectedUnits.DisplayUnits + ")";
                            }
                            catch
                            {
                                errorMessage = Sfp.Properties.Resources.TextEditorValueOutOfRange;
                            }
                            labelError.Content = errorMessage;
                            validData = false;
                        }
                    }
                }
            }
            else
            {
                hasChanged = textFieldDouble.HasChanged || unitsChanged;
                if (hasChanged || !validData)
                {
                    double newValue;
                    validData = textFieldDouble.GetValue(out newValue);
                    if (validData)
                    {
                        newValue = newValue * multiplier;
                        if (textFieldDouble.IsValidRange(newValue))
                        {
                            currentDoubleValue = newValue;
                        }
                        else
                        {
                            String errorMessage;

                            try
                            {
                                errorMessage = Sfp.Properties.Resources.TextEditorValueOutOfRange + " (" + textFieldDouble.Min / multiplier + ":" + textFieldDouble.Max / multiplier + " " + SelectedUnits.DisplayUnits + ")";
                            }
                            catch
                            {
                                errorMessage = Sfp.Properties.Resources.TextEditorValueOutOfRange;
                            }
                            labelError.Content = errorMessage;
                            validData = false;
                        }
                    }
                }
            }

            // Only a valid entry closes the dialog; otherwise it stays open with the error label
            // visible for another try.
            if (validData)
            {
                Close();
            }
            else
            {
                labelError.Visibility = Visibility.Visible;
            }
        }

        // public properties
        public bool HasChanged
        {
            get
            {
                return hasChanged;
            }
        }

        public int CurrentIntValue
        {
            get
            {
                return currentIntValue;
            }
            set
            {
                currentIntValue = value;
            }
        }

        public double CurrentDoubleValue
        {
            get
            {
                return currentDoubleValue;
            }
            set
            {
                currentDoubleValue = value;
            }
        }
        public UnitMultiplier BaseUnits
        {
            get
            {
                // Returns the last entry whose multiplier is exactly 1, or a new blank unit with
                // multiplier 1 when no entry has one. With both dB and dBm in the list, the later
                // one is returned.
                UnitMultiplier baseUnits = new UnitMultiplier();
                foreach (UnitMultiplier unit in UnitsList)
                {
                    if (unit.Multiplier == 1)
                        baseUnits = unit;
                }
                return baseUnits;
            }
        }
        public List<UnitMultiplier> UnitsList
        {
            get
            {
                return unitList;
            }
            set
            {
                unitList = value;
            }
        }

        public UnitMultiplier SelectedUnits
        {
            get
            {
                return selectedUnits;
            }
            set
            {
                // Any assignment, even of the same units, counts as a change and hides the error
                // label; setUnits clears the flag after its own assignments.
                unitsChanged = true;
                EditorListener(EditorNumber.EDIT_BEGIN);
                selectedUnits = value;
            }
        }

        protected override void OnPreviewTextInput(System.Windows.Input.TextCompositionEventArgs e)
        {
            // Typing a letter into either field selects the unit whose name starts with it,
            // ignoring case. If several units match, the last one in the combo box wins, so with
            // kHz, MHz and GHz, typing m selects MHz. The event is not marked handled, so the
            // character still reaches the field.
            if (e.OriginalSource == textFieldInt || e.OriginalSource == textFieldDouble)
            {
                char t = e.Text.ToUpper()[0];
                if (!char.IsDigit(t))
                {
                    foreach (UnitMultiplier unit in comboBoxUnits.Items)
                    {
                        if (unit.DisplayUnits.ToUpper()[0] == t)
                        {
                            comboBoxUnits.SelectedItem = unit;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overrides the base dialog's content-rendered handler with one that does nothing.
        /// </summary>
        protected override void BaseDialog_ContentRendered(object sender, System.EventArgs e)
        {
        }
    }
}
