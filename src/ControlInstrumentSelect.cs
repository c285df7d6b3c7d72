/*
 * A modal dialog for choosing instrument modules or saved logical instruments, and the result it
 * returns. UpdateInstrumentList runs discovery and fills the module and logical-name lists. It
 * then sets SelectionStyle, whose setter rebuilds the list shown from ModuleList, and preselects
 * the current addresses. Selecting items rewrites the semicolon-separated address text box. The OK
 * button parses that text, not the list selection, into a SelectedDevices object, which the caller
 * reads through SelectedDevices() after the dialog closes. Cancel empties the addresses and marks
 * the result cancelled.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Interaction logic for ControlInstrumentSelect.xaml
    /// </summary>
    public partial class ControlInstrumentSelect : BaseDialog
    {
        /// <summary>
        /// Replaced by a new finder on each UpdateInstrumentList call.
        /// </summary>
        IngotDeviceFinder mIngotFinder;
        DeviceFinder mInstrFinder;
        /// <summary>
        /// The result handed to the caller. OK fills it and Cancel empties it, and its address list
        /// is also rebuilt on every selection change.
        /// </summary>
        SelectedDevices mUserSelectedDevices = new SelectedDevices();
        /// <summary>
        /// mAllModules and mAllLogicalNames come from the finder. ModuleList combines them
        /// according to mSelectionStyle and mSimulation.
        /// </summary>
        List<Module> mAllModules = new List<Module>();
        List<string> mAllChassis = new List<string>();
        List<Module> mAllLogicalNames = new List<Module>();
        List<string> mSupportedModels = new List<string>();
        /// <summary>
        /// The first supported model. It becomes the only Model entry when OK is pressed with an
        /// empty address box.
        /// </summary>
        string mSelectedModel = "";
        bool mAllowMultiSelect;
        SelectionStyleEnum mSelectionStyle;
        bool mSimulation;
        bool mShowDevicesInSimulation;
        bool mShowLogicalInstruments;
        bool mShowAdvanced;
        bool mShowSlotNumber;
        string mHelpPath;

        /// <summary>
        /// Only stores settings and adjusts visibility, so the list stays empty until
        /// UpdateInstrumentList runs. The dialog is its own DataContext, so bindings on its
        /// controls read this object's public properties.
        /// </summary>
        public ControlInstrumentSelect(DeviceFinder theInstrFinder, bool supportsMultiDevices, bool showDevicesInSimulation, bool showLogicalInstruments, bool showAdvanced, string helpPath, bool showSlotNumber)
        {
            InitializeComponent();
            mHelpPath = helpPath;
            this.mInstrFinder = theInstrFinder;
            this.mAllowMultiSelect = supportsMultiDevices;
            mShowDevicesInSimulation = showDevicesInSimulation;
            mShowLogicalInstruments = showLogicalInstruments;
            mShowAdvanced = showAdvanced;
            mShowSlotNumber = showSlotNumber;
            this.DataContext = this;

            // The help button is shown only when a help path was given.
            if (string.IsNullOrEmpty(helpPath)) { buttonHelp.Visibility = Visibility.Collapsed; }
            else { buttonHelp.Visibility = Visibility.Visible; }

            // Without logical instruments there is no mode to choose, so the mode combo is hidden
            // and the label names modules only.
            if (!mShowLogicalInstruments)
            {
                comboBoxMode.Visibility = Visibility.Collapsed;
                LabelShowSelection.Content = "Modules:";
            }

            if (!mShowAdvanced)
            {
                AdvancedExpander.Visibility = Visibility.Collapsed;
            }
        }

        //---------------------------------------------------------
        // Update the list of instruments.  If the list of models is longer
        // than one model, then supportMultiDevice is ignored.  This function
        // must be called every time that the Find Devices button is pressed.
        //---------------------------------------------------------
        public void UpdateOptions(string options)
        {
            TextBoxAdvancedOptions.Text = options;
            // A non-empty options string opens the advanced section so the user sees the options
            // already in force.
            if (options.Length > 0)
            {
                AdvancedExpander.IsExpanded = true;
            }
        }

        /// <summary>
        /// Runs a fresh discovery for the given models, rebuilds the list, then preselects
        /// currentAddr. mSimulation is written directly here, and the refresh that depends on it
        /// happens when SelectionStyle is assigned below.
        /// </summary>
        public void UpdateInstrumentList( List<string> models, List<string> currentAddr, bool simulation)
        {
            mSupportedModels = models;
            mSimulation = simulation;
            // With an empty model list, mSelectedModel keeps its previous value.
            if (models.Count > 0)
            {
                mSelectedModel = models[0];
            }
            try
            {
                mIngotFinder = new IngotDeviceFinder();
                // Discovery results are read right after Find; the rest of the dialog only uses
                // these two lists, not the finder.
                mIngotFinder.Find(models, false);

                mAllModules = mIngotFinder.Modules;
                mAllLogicalNames = mIngotFinder.LogicalNames;
                // Determine if this is an instrument (current address is not a chassis or mainframe)
                int numCurrAddr = currentAddr.Count;

                if (numCurrAddr == 1)
                {
                    foreach (Module logicalName in mAllLogicalNames)
                    {
                        if (logicalName.ResourceName.Equals(currentAddr[0], StringComparison.InvariantCultureIgnoreCase))
                        {
                            break;
                        }
                    }
                }

                // Assigning SelectionStyle runs its setter even when the value is unchanged, and
                // the setter refreshes the bound list and the OK button.
                if (mShowLogicalInstruments)
                {
                    SelectionStyle = SelectionStyleEnum.Modules_and_Instruments;
                }
                else
                {
                    SelectionStyle = SelectionStyleEnum.Modules;
                }

                // Verify that all of the current addresses are contained inside of ModuleList
                bool currentAddressIsContained = true;
                // The match is exact and case-sensitive. Example: currentAddr {A, B} against list
                // entries A and C leaves B unmatched, so currentAddressIsContained becomes false.
                foreach (string currentString in currentAddr)
                {
                    bool currentModuleListContainsAddress = false;
                    foreach (Module module in ModuleList)
                    {
                        if (currentString == module.ResourceName)
                        {
                            currentModuleListContainsAddress = true;
                        }
                    }

                    if (!currentModuleListContainsAddress)
                    {
                        currentAddressIsContained = false;
                    }
                }

                // If any address is missing, nothing is preselected, but the text box below still
                // shows every current address.
                if (currentAddressIsContained)
                {
                    // Loop over each item in the ModuleList and determine which items must
                    // be selected
                    foreach (Module moduleItem in ModuleList)
                    {
                        string itemName = moduleItem.ResourceName;

                        // With several addresses and multi-select, every match is added to the
                        // selection. Otherwise the first match is selected and the loop stops. Each
                        // change raises SelectionChanged, which rewrites the text box.
                        if (currentAddr.Contains(itemName))
                        {
                            // Select the item
                            if (numCurrAddr > 1 && mAllowMultiSelect)
                            {
                                listBoxInstrs.SelectedItems.Add(moduleItem);
                            }
                            else
                            {
                                listBoxInstrs.SelectedItem = moduleItem;
                                break;
                            }
                        }
                    }
                }

                // This runs last so the text box holds exactly currentAddr, overriding what
                // SelectionChanged wrote during preselection. An empty currentAddr clears the box.
                setTextBoxSelectedModules(currentAddr);
            }
            catch (Exception ex)
            {
                // Failures are reported and not rethrown, and the dialog stays open with whatever
                // list state was reached.
                ErrorReporter.ReportError("UpdateInstrumentList() failed.", ex);
            }
        }

        //*****************************************************************************

        // Event Processing
        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            // Use .Net command to load (.chm) file	
            try
            {
                char[] delimiterChars = { ',', ';' };

                // The path splits into at most two parts, the help file and an optional topic. For
                // example "guide.chm;intro.htm" opens intro.htm inside guide.chm, and any later
                // separators stay inside the topic.
                string[] subStr = mHelpPath.Split(delimiterChars, 2);

                if (subStr.Length == 1)
                {
                    System.Windows.Forms.Help.ShowHelp(null, subStr[0]);
                }
                else if (subStr.Length == 2)
                {
                    System.Windows.Forms.Help.ShowHelp(null, subStr[0], System.Windows.Forms.HelpNavigator.Topic, subStr[1]);
                }

            }
            catch (Exception ex)
            {
                ErrorReporter.ReportError("Unexpected exception: " + MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// The result is built from the address text box, not from the list selection, so addresses
        /// typed by hand are used as well.
        /// </summary>
        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            mUserSelectedDevices.Options = TextBoxAdvancedOptions.Text;

            string tempModelString = TextBoxSelectedModules.Text;
            {
                String[] splitModel = { "" };
                int numModules = 0;

                try
                {
                    // Line breaks are removed before splitting, so multi-line text still splits
                    // only on ';'.
                    tempModelString = tempModelString.Replace("\r", "");
                    tempModelString = tempModelString.Replace("\n", "");
                    splitModel = tempModelString.Trim().Split(new Char[] { ';' });
                }
                catch
                {
                }

                // The entry count is capped at 20. For example, 25 semicolon-separated addresses
                // keep only the first 20.
                numModules = splitModel.Length;
                if (numModules > 20)
                {
                    numModules = 20;
                }

                try
                {
                    // This tests the string before Trim, so only text that was empty or made only
                    // of line breaks takes this branch. It forces simulation of the first
                    // supported model with no address.
                    if (tempModelString.Length == 0)
                    {
                        mUserSelectedDevices.Clear();
                        mUserSelectedDevices.Simulation = true;
                        mUserSelectedDevices.Model.Add(mSelectedModel);
                    }
                    else
                    {
                        // Clear empties only the address list.
                        mUserSelectedDevices.Clear();
                        mUserSelectedDevices.Simulation = this.Simulation;

                        for (int i = 0; i < numModules; i++)
                        {
                            mUserSelectedDevices.Add(splitModel[i]);

                            // In simulation the list entries are model names (see ModuleList), so
                            // the entry text itself is recorded as the model.
                            if (Simulation)
                            {
                                mUserSelectedDevices.Model.Add(splitModel[i]);
                            }
                            else
                            {
                                // Instrument models for "real instruments" are determined from
                                // a list of discovered instrument models.
                                string modelName = "";
                                string slotNumber = "";
                                foreach (Module module in mAllModules)
                                {
                                    // If no discovered module has this address, the model and slot
                                    // are added as empty strings, so each address still adds one
                                    // Model entry and one SlotNo entry.
                                    if (module.ResourceName.CompareTo(splitModel[i]) == 0)
                                    {
                                        modelName = module.Model;
                                        slotNumber = module.SlotNo;
                                        break;
                                    }
                                }
                                mUserSelectedDevices.Model.Add(modelName);
                                mUserSelectedDevices.SlotNo.Add(slotNumber);
                            }
                        }
                    }
                    // This is reached only when building succeeds. The result starts out
                    // cancelled, so closing the window any other way leaves IsCancelled true.
                    mUserSelectedDevices.IsCancelled = false;
                }
                catch (Exception ex)
                {
                    ErrorReporter.ReportError("Unexpected exception: " + MethodInfo.GetCurrentMethod(), ex);
                    // On failure the caller gets a cancelled result with no addresses, and the
                    // dialog still closes.
                    mUserSelectedDevices.IsCancelled = true;
                    mUserSelectedDevices.Clear();
                }
            }
            this.Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Empties the addresses and marks the result cancelled before closing.
            mUserSelectedDevices.Clear();
            mUserSelectedDevices.IsCancelled = true;
            this.Close();
        }

        /// <summary>
        /// Read by the caller after the dialog closes. The same instance is returned on every call.
        /// </summary>
        public SelectedDevices SelectedDevices()
        {
            return mUserSelectedDevices;
        }

        //----------------------------------------------------
        public List<Module> ModuleList
        {
            // A new list is built on each read. The exceptions are Saved_Instruments, which
            // returns the logical-name list itself, and Modules outside simulation, which returns
            // the module list itself. Example: simulating with devices hidden, models {M1, M2} and
            // style Modules gives two entries whose ResourceName is M1 and M2.
            get
            {
                if (mSelectionStyle == SelectionStyleEnum.Saved_Instruments)
                {
                    return mAllLogicalNames;
                }
                else
                {
                    List<Module> moduleList = new List<Module>();
                    if (mSimulation)
                    {
                        if (mShowDevicesInSimulation)
                        {
                            // Display modules only if mShowDevicesInSimulation = true;
                            moduleList.AddRange(mAllModules);
                        }
                        // make Modules out of the address
                        foreach (string module in mSupportedModels)
                        {
                            // A simulated entry has only its ResourceName set, to the model name.
                            // Its other Module fields stay at their defaults.
                            Module newModule = new Module();
                            newModule.ResourceName = module;
                            moduleList.Add(newModule);
                        }
                    }
                    else
                    {
                        moduleList = mAllModules;
                    }

                    // Logical names come first, then the modules.
                    if (mSelectionStyle == SelectionStyleEnum.Modules_and_Instruments)
                    {
                        List<Module> logicalNamesAndModules = new List<Module>();
                        logicalNamesAndModules.AddRange(mAllLogicalNames);
                        logicalNamesAndModules.AddRange(moduleList);
                        return logicalNamesAndModules;
                    }
                    else
                    {
                        return moduleList;
                    }
                }
            }
        }

        //---------------------------------------------------------
        private void RefreshModuleList()
        {
            // Cause the list to be refreshed
            listBoxInstrs.GetBindingExpression(ListBox.ItemsSourceProperty).UpdateTarget();
            // The simulation check box is re-read too, because Simulation can be changed from code
            // as well as by the user.
            checkBoxSimulation.GetBindingExpression(CheckBox.IsCheckedProperty).UpdateTarget();
            // After the list changes, an empty selection clears the address text. When items are
            // still selected, the text is kept.
            if (listBoxInstrs.SelectedItems.Count == 0)
            {
                TextBoxSelectedModules.Text = "";
            }

        }

        //---------------------------------------------------------
        public List<string> SupportedModels
        {
            get { return mSupportedModels; }
        }

        //---------------------------------------------------------
        public string SelectedModel
        {
            get { return mSelectedModel; }
            set { mSelectedModel = value; }
        }

        //---------------------------------------------------------
        // Specifies if Soft Front Panel simulation is used.
        // Sets the caption of OK button's "Connect" or "Simulate"
        public bool Simulation
        {
            get { return mSimulation; }
            // Setting the value rebuilds the list even when it is unchanged, because ModuleList
            // depends on mSimulation. The OK button caption is then updated.
            set
            {
                mSimulation = value;
                RefreshModuleList();
                SetOkButton();
            }
        }

        //---------------------------------------------------------
        // Changes the layout to allow for different ways to select 
        // the
        public SelectionStyleEnum SelectionStyle
        {
            get { return mSelectionStyle; }
            set
            {
                mSelectionStyle = value;
                // The selection mode follows mAllowMultiSelect alone, whatever the style.
                if (mAllowMultiSelect)
                {
                    listBoxInstrs.SelectionMode = SelectionMode.Multiple;
                }
                else
                {
                    listBoxInstrs.SelectionMode = SelectionMode.Single;
                }

                // This label is the same in every style.
                labelSelected.Content = "Selected Chassis:";

                switch (value)
                {
                    case SelectionStyleEnum.Modules:
                        if (mAllowMultiSelect)
                        {
                            labelFound.Content = "Modules:";
                        }
                        else
                        {
                            labelFound.Content = "Modules:";
                        }
                        break;
                    case SelectionStyleEnum.Saved_Instruments:
                        labelFound.Content = "Instruments:";
                        break;
                    case SelectionStyleEnum.Modules_and_Instruments:
                        labelFound.Content = "Modules and Instruments:";
                        break;
                }

                // The list is rebuilt because ModuleList depends on mSelectionStyle.
                RefreshModuleList();
                SetOkButton();
            }

        }

        /// <summary>
        /// On each selection change, rebuilds the result's address list from the items selected in
        /// the list. When the selection becomes empty the text box is left as it was, so earlier or
        /// typed text survives.
        /// </summary>
        private void UpdateSelectedList()
        {
            mUserSelectedDevices.Clear();
            List<string> moduleList = new List<string>();
            int numSelectedItems = listBoxInstrs.SelectedItems.Count;
            try
            {
                foreach (Module currModule in listBoxInstrs.SelectedItems)
                {
                    mUserSelectedDevices.Add(currModule.ResourceName);
                    moduleList.Add(currModule.ResourceName);
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.ReportError("Unexpected exception: " + MethodInfo.GetCurrentMethod(), ex);
                mUserSelectedDevices.IsCancelled = true;
                mUserSelectedDevices.Clear();
            }

            if (numSelectedItems > 0)
            {
                setTextBoxSelectedModules(moduleList);
            }
        }

        /// <summary>
        /// Joins the addresses with ';', the separator the OK handler splits on. For example {A, B}
        /// gives "A;B".
        /// </summary>
        private void setTextBoxSelectedModules(List<string> moduleList)
        {
            string output = string.Join(";", moduleList.ToArray());
            TextBoxSelectedModules.Text = output;
        }

        private void listBoxInstrs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateSelectedList();
            SetOkButton();
        }

        // Determines the state of the OK button.
        private void SetOkButton()
        {
            int numSelected;

            // In Single mode the count is at most one, taken from SelectedIndex.
            if (this.listBoxInstrs.SelectionMode == SelectionMode.Single)
            {
                numSelected = listBoxInstrs.SelectedIndex < 0 ? 0 : 1;
            }
            else
            {
                numSelected = listBoxInstrs.SelectedItems.Count;
            }

            // Text alone also enables OK, so an address typed by hand works without a list
            // selection. With no selection and no text, OK is disabled.
            if ((numSelected > 0) || (this.TextBoxSelectedModules.Text.Length > 0))
            {
                buttonOK.IsEnabled = true;
            }
            else
            {
                buttonOK.IsEnabled = false;
            }

            // The caption follows the current Simulation value, so it changes whenever this method
            // runs after a mode change.
            buttonOK.Content = Simulation ? "Simulate" : "Connect";
        }

        private void TextBoxSelectedModules_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }

        // Event Processing
        private void TextBoxSelectedModules_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the OK button's enabled state in step with typed text.
            SetOkButton();
        }

        // Event Processing
        protected override void BaseDialog_ContentRendered(object sender, EventArgs e)
        {
            // Once the content is shown, the window resizes to fit it.
            this.SizeToContent = SizeToContent.WidthAndHeight;
        }
    }

    /// <summary>
    /// The dialog's result: the addresses and their matching models and slot numbers, the options
    /// text, and the simulation and cancel flags.
    /// </summary>
    public class SelectedDevices

    {
        private bool simulation;
        private bool cancel;
        List<string> model;
        List<string> address;
        string options;
        List<string> slotNo;

        public SelectedDevices()
        {
            this.simulation = false;
            // Starts cancelled; within the dialog, only a successful OK sets it to false.
            this.cancel = true;
            model = new List<string>();
            address = new List<string>();
            options = "";
            slotNo = new List<string>();
        }

        /// <summary>
        /// Only the address list is emptied. Model, SlotNo, Options and both flags keep their
        /// values.
        /// </summary>
        public void Clear()
        {
            address.Clear();
        }

        public void Add(string device)
        {
            address.Add(device);
        }

        //-------------------------------------------------------
        public bool Simulation
        {
            get { return this.simulation; }
            set { this.simulation = value; }
        }

        //-------------------------------------------------------
        public bool IsCancelled
        {
            get { return this.cancel; }
            set { this.cancel = value; }
        }

        //-------------------------------------------------------
        public List<string> Address
        {
            get { return address; }
            set { address = value; }
        }

        public List<string> Model
        {
            get { return model; }
            set { model = value; }
        }

        public string Options
        {
            get { return options; }
            set { options = value; }
        }

        public List<string> SlotNo
        {
            get { return slotNo; }
            set { slotNo = value; }

        }
    }
}
