/*
 * Manages the application's instrument session. The constructor picks a VISA library from the
 * command-line options, restores the last address list, options and simulation flag from saved
 * settings, and gets the driver object from the factory. DoStartup and the File Connect menu
 * action both run the private DoConnect. DoConnect takes addresses either from a previous startup
 * or from the connect dialog, saves them to settings, opens the driver and sets the connection
 * status. HandleAction maps menu tags to dialogs and driver calls, and DoApplicationClosing saves
 * settings before handing the close to the driver.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.ComponentModel;
using Agilent.ModularInstruments.Common.Sfp.Ivi;
using Agilent.ModularInstruments.Common.Sfp.Properties;

namespace Agilent.ModularInstruments.Common.Sfp
{
    public class GenericInstrument
    {
        #region Variables
        /// <summary>
        /// Addresses of the selected devices. Settings hold them as one string joined with ';' and
        /// the constructor splits it back, so "A;B" becomes two entries.
        /// </summary>
        private List<string> mCurrentAddr = new List<string>();
        private string mCurrentOptions = "";
        private List<string> mModels = new List<string>();
        private double selfDialogWidth = 280; // default self-test dialog width
        private double selfDialogHeight = 250; // default self-test dialog height
        private DriverLog mDriverLog;
        private DisplayConfig mDispConfig;
        private BaseDialog mCallWindow;
        public CommonInstrument mInstr;
        private readonly DeviceFinder mInstrFinder;
        private readonly IngotDeviceFinder mIngFinder;
        /// <summary>
        /// Set by DoConnect after every open attempt that was not cancelled. DoConnect also reads
        /// it to decide whether a repeated pick of the same devices counts as a cancel.
        /// </summary>
        private int mConnectionStatus = STATUS_NOT_CONNECTED;
        /// <summary>
        /// Status codes set by DoConnect: 0 after a failed open, 1 for simulation, 2 for one real
        /// address and 3 for several real addresses.
        /// </summary>
        public static int STATUS_NOT_CONNECTED = 0;
        public static int STATUS_SIMULATION = 1;
        public static int STATUS_CONNECTED_ADDR = 2;
        public static int STATUS_CONNECTED = 3;
        /// <summary>
        /// When true, DoConnect goes back to the connect dialog after a failed open instead of
        /// returning.
        /// </summary>
        private bool mRepeatConnectAttempt;
        #endregion

        // Construct and initialize the driver and UI infrastructure.
        public GenericInstrument(string theDefaultFont, IInstrumentFactory instrumentFactory, AgilentIviConfigStore configStore, string discoveryFilter, Dictionary<string, string> vidPidToModelMap, string commandLineOptions)
        {
            // The library is resolved first because the device finder is built with it. An empty
            // string means the options named no known library.
            string visaLibrary = getVisaLibrary(commandLineOptions);
            mInstrFinder = new DeviceFinder(configStore, discoveryFilter, vidPidToModelMap, visaLibrary);            

            try
            {
                string theAddr = Settings.Default.Address;
                // An empty saved address leaves the list empty. Splitting "" would give a list
                // holding one empty string instead.
                if (theAddr.Length > 0)
                {
                    string[] addresses = theAddr.Split(';');
                    mCurrentAddr = new List<string>(addresses);
                }
                mCurrentOptions = Settings.Default.Options;
                mCurrentSimulation = Settings.Default.Simulation;
            }
            catch
            {
                // If reading settings throws, the session starts with no address, no options and
                // simulation on.
                mCurrentAddr = new List<string>();
                mCurrentOptions = "";
                mCurrentSimulation = true;
            }

            mDefaultFont = theDefaultFont;
            // mDefaultFont is already set when the driver object is created, and the driver
            // receives this object. The log and the supported model list are then taken from that
            // driver, and Globals.callLog shares the same log with other code.
            mInstr = instrumentFactory.CreateInstrument(this);
            mDriverLog = new DriverLog(mInstr);
            Globals.callLog = mDriverLog;
            mModels = mInstr.SupportedModels;
        }
        //End Constructor

        private bool mCurrentSimulation;
        private string mDefaultFont;

        //Function that parse VISA library
        public string getVisaLibrary(string options)
        {
            // The options are upper-cased and split on ';', ',' or ':'. The last token containing
            // "VISA=" gives the name, which is then matched case-insensitively against
            // AbsIO.Libraries, and the library's own spelling is returned. For example,
            // "sim;visa=abc" yields "ABC", which returns "Abc" if that entry exists. Empty options
            // or no match return "".
            bool isFound = false;
            string visaLibrary = "";
            string[] libraryArray = AbsIO.Libraries;
            string strLibrary = "VISA=";
            char[] separators = { ';', ',', ':' };
            if (options.Length > 0)
            {
                string[] ops = options.ToUpper().Split(separators);
                for (int i = 0; i < ops.Length; i++)
                {
                    if (ops[i].Contains(strLibrary))
                    {
                        visaLibrary = ops[i].Replace(strLibrary, "").Trim();
                    }
                }

                foreach (var library in libraryArray)
                {
                    if (library.ToUpper().CompareTo(visaLibrary) == 0)
                    {
                        isFound = true;
                        visaLibrary = library;
                        break;
                    }
                }
            }

            if (!isFound)
            {
                return "";
            }
            else
            {
                return visaLibrary;
            }
        }

        /// <summary>
        /// The display config is created before the first connect. The driver is refreshed only
        /// when DoConnect returns true, which means not cancelled; a failed open that is not
        /// retried also returns true. Any exception is reported and the method returns false.
        /// </summary>
        public bool DoStartup(string addr, string options, bool simulation)
        {
            try
            {
                mDispConfig = new DisplayConfig(mDefaultFont);                      
                if (DoConnectFirstTime(addr, options, simulation))
                {                    
                    mInstr.Refresh();                    
                    return true;
                }
            }
            catch (Exception exp)
            {
                ErrorReporter.ReportError("Unexpected exception: " + System.Reflection.MethodBase.GetCurrentMethod(), exp);
            }
            return false;
        }
        //End Startup

        private bool DoConnectFirstTime(string addr, string options, bool simulation)
        {
            return DoConnect(true, addr, options, simulation);
        }

        public bool DoConnect()
        {
            // An empty previous address makes the connect dialog appear on the first pass. Passing
            // startup false makes DoConnect restart the current session before opening the new
            // one.
            return DoConnect(false, "", "", true);
        }

        public bool IsRepeatConnectAttempt
        {
            get { return mRepeatConnectAttempt; }
            set { mRepeatConnectAttempt = value; }
        }

        public double SelfDialogWidth
        {
            get { return selfDialogWidth; }
            set
            {
                // NaN is ignored so the stored size stays. ShowSelftest copies the window's Width
                // back, and a WPF window reports NaN when no explicit size is set.
                if (double.IsNaN(value))
                    return;
                else
                    selfDialogWidth = value;
            }
        }

        public double SelfDialogHeight
        {
            get { return selfDialogHeight; }
            set
            {
                // Same NaN rule as the width, applied to the Height that ShowSelftest copies back.
                if (double.IsNaN(value))
                    return;
                else
                    selfDialogHeight = value;
            }
        }

        private bool DoConnect(bool startup, string previousAddress, string previousOptions, bool previousSimulation)
        {
            // Each pass of the loop gets a selection, writes it to settings, checks for a
            // same-pick cancel, then restarts and opens the driver. It repeats only while the pass
            // was not cancelled, the open failed and IsRepeatConnectAttempt is true. The return
            // value is !cancelled, not whether the open succeeded.
            bool connectStartedSuccessfully = false;
            bool cancelled = false;
            bool simulation = false;
            SelectedDevices foundDevices = new SelectedDevices();
            List<string> expandedAddress = new List<string>();
            string expandedOptions = "";
            bool expandedSimulation = false;
          
            do
            {
                // Startup path: the saved address, options and simulation flag are used without
                // showing the dialog, and IsCancelled is forced false.
                if (previousAddress.Length > 0)
                {
                    // Restore settings from previous startup.
                    foundDevices.Simulation = previousSimulation;
                    foundDevices.IsCancelled = false;
                    string[] elements = previousAddress.Split(';');
                    for (int i = 0; i < elements.Length; i++)
                    {
                        expandedAddress.Add(elements[i]);
                    }
                    expandedOptions = previousOptions;
                    expandedSimulation = previousSimulation;
                    // Cleared so that any retry pass shows the dialog instead of reusing the saved
                    // address.
                    previousAddress = "";
                }
                else
                {
                    // Pop up the connect dialog.
                    try
                    {
                        foundDevices = FindAddress(mModels, mCurrentAddr, mCurrentOptions, mCurrentSimulation);
                        expandedAddress = foundDevices.Address;
                        expandedOptions = foundDevices.Options;
                        expandedSimulation = foundDevices.Simulation;
                    }
                    catch (Exception e)
                    {
                        // A failed dialog is reported and treated as a simulation selection with
                        // no addresses.
                        ErrorReporter.ReportError(e);
                        foundDevices = new SelectedDevices();
                        foundDevices.Simulation = true;
                        expandedAddress = new List<string>();
                        expandedOptions = "";
                        expandedSimulation = true;
                    }                     
                }

                // Settings are written before the cancel checks, so they take whatever this pass
                // produced. Errors while writing are ignored.
                try
                {
                    string theAddr = string.Join(";", expandedAddress.ToArray());
                    Settings.Default.Address = theAddr;
                    Settings.Default.Options = expandedOptions;
                    Settings.Default.Simulation = expandedSimulation;
                }
                catch (Exception)
                {
                }

                cancelled = foundDevices.IsCancelled;
                simulation = foundDevices.Simulation;

                // Check to see if user has re-selected the same addresses.
                try
                {               
                    string newStr = string.Join(";", expandedAddress.ToArray());
                    string oldStr = string.Join(";", mCurrentAddr.ToArray());
                    // Picking the same real addresses and options again after startup counts as a
                    // cancel, so a live session is not closed and reopened for nothing. After a
                    // failed open there is no live session, so the same pick retries the open.
                    if (!startup && !simulation && (mConnectionStatus != STATUS_NOT_CONNECTED) && (newStr == oldStr) && (expandedOptions == mCurrentOptions))
                    {
                        cancelled = true;
                    }
                }
                catch (Exception ex)
                {
                    ErrorReporter.ReportError("Unexpected exception: " + System.Reflection.MethodBase.GetCurrentMethod(), ex);
                    // If the comparison throws, the pass counts as cancelled, so no restart or
                    // open is attempted.
                    cancelled = true;

                }

                try
                {
                    if (!cancelled)
                    {
                        if (!startup)
                        {
                            // Not the first time startup, close out current driver session.
                            RestartInstr();
                        }                     

                        try
                        {
                            mInstr.ClearErrorHistory();
                            // The current fields are updated before Open. The dialog on a retry
                            // pass therefore preselects the attempt that just failed.
                            mCurrentAddr = expandedAddress;
                            mCurrentOptions = expandedOptions;
                            mCurrentSimulation = expandedSimulation;

                            mInstr.SlotNo = foundDevices.SlotNo; // for Display function to know it's which slot
                            Exception ex;
                            // Open receives the dialog's simulation flag and model list. On
                            // failure it returns false, and ex may be null.
                            connectStartedSuccessfully = mInstr.Open(mCurrentAddr.ToArray(), simulation, foundDevices.Model.ToArray(), 
                                                            mCurrentOptions, out ex);
                            if (!connectStartedSuccessfully)
                            {
                                // The exception text is appended after a blank line only when Open
                                // supplied an exception.
                                var errMsg = new System.Text.StringBuilder("Unable to open instrument.");
                                if (ex != null)
                                {
                                    errMsg.Append("\n\n");
                                    errMsg.Append(ex.Message);
                                }
                                   
                                InfoMessage.ShowError(errMsg.ToString());
                            }

                            // The driver is started and its history cleared after a successful
                            // open. The same happens after a failed open when no retry follows. On
                            // a failed open with retry these steps are skipped and the loop shows
                            // the dialog again.
                            if (connectStartedSuccessfully || !IsRepeatConnectAttempt)
                            {
                                mInstr.DoStartInstr();
                                mInstr.ClearHistory();
                            }
                            // Close the Call window if it is open.
                            if (mCallWindow != null)
                            {
                                // The monitor window is closed after each attempt. doMonitor
                                // builds a new one, filled from the driver history, when it is
                                // opened again.
                                mCallWindow.Close();
                            }
                        }
                        catch (Exception exp)
                        {
                            InfoMessage.ShowError("Unable to open instrument.  " + exp.Message);                            
                            // An exception during the open counts as cancelled. This ends the loop
                            // and makes DoConnect return false.
                            cancelled = true;
                        }
                        // This runs even after the inner catch. A failed or thrown open leaves
                        // status 0. A successful open gives status 1 when simulating, 2 for one
                        // real address and 3 for two or more.
                        if (!connectStartedSuccessfully)
                        {
                            mConnectionStatus = STATUS_NOT_CONNECTED;
                        }
                        else if (simulation)
                        {
                            mConnectionStatus = STATUS_SIMULATION;
                        }
                        else if (mCurrentAddr.Count == 1)
                        {
                            mConnectionStatus = STATUS_CONNECTED_ADDR;
                        }
                        else
                        {
                            mConnectionStatus = STATUS_CONNECTED;
                        }
                        
                    }
                }
                catch
                {
                    // Any other failure, including from RestartInstr's caller path, ends the loop
                    // as a cancel.
                    cancelled = true;
                }
            }
            while (!cancelled && !connectStartedSuccessfully && IsRepeatConnectAttempt);
            
            return !cancelled;
        }

        public List<string> GetAddress()
        {
            // Returns the field itself, so a caller that edits the list changes the current
            // address.
            return mCurrentAddr;
        }

        private SelectedDevices FindAddress(List<string> model, List<string> currentAddr, string currentOptions, bool currentSimulation)
        {
            // The dialog uses the shared device finder and the driver's display flags. It is
            // preloaded with the supported models, the current addresses, the simulation flag and
            // the options, so it opens on the last selection.
            ControlInstrumentSelect instrSelect = new ControlInstrumentSelect(mInstrFinder, mInstr.IsMultiDevicesSupported, 
                                                                              mInstr.ShowDevicesInSimulationEnabled,
                                                                              mInstr.ShowLogicalInstruments, 
                                                                              mInstr.ShowAdvanceOptionsForConnection,
                                                                              mInstr.QuickStartHelpPath, 
                                                                              mInstr.ShowModuleSlotNumbersInDeviceFinder);
            instrSelect.UpdateInstrumentList(model, currentAddr, currentSimulation);
            instrSelect.UpdateOptions(currentOptions);
            instrSelect.SetTitle("Connect to Chassis");
            instrSelect.Owner = WindowMain.Application.MainWindow;
            //NOTE: Use ShowDialog() because this is a BaseDialog (no redundant closing).
            instrSelect.ShowDialog();
            // The selection is read back only after the modal dialog closes.
            return instrSelect.SelectedDevices();
        }

        private void ShowAbout()
        {
            About dialogWin = new About(mInstr);
            dialogWin.Owner = WindowMain.Application.MainWindow;
            dialogWin.ShowDialog();
        }

        private void ShowHelp(string instrHelpDirectory, string instrHelpFile)
        {                     
            // The method looks for a top-level .chm whose full path contains instrHelpFile, and
            // the last such match wins. Otherwise it falls back to the first .chm found, and does
            // nothing when there is none. For example, with A.chm and B.chm and help file "B",
            // B.chm opens. A missing directory throws and is reported.
            try
            {
                string filename = "";
                string[] helpFiles = Directory.GetFiles(instrHelpDirectory, @"*.chm", SearchOption.TopDirectoryOnly);
                
                if (instrHelpFile.Length > 0)
                {
                    foreach (string name in helpFiles)
                    {
                        if (name.IndexOf(instrHelpFile) >= 0)
                        {
                            filename = name;
                        }
                    }
                }
                
                if ((filename.Length == 0) && (helpFiles.Length > 0))
                {
                    filename = helpFiles[0];
                }
                
                if (filename.Length > 0)
                {
                    System.Diagnostics.Process.Start(filename);
                }
            }
            catch (Exception e)
            {
                ErrorReporter.ReportError(e);
            }
        }

        private void ShowSupport()
        {
            
            try
            {
                string site = mInstr.SupportSite;
                // An empty SupportSite falls back to a fixed site. Any failure to launch is
                // ignored.
                if (site.Length == 0)
                {
                    site = "http://www.instrument-support.example";
                }
                System.Diagnostics.Process.Start(site);
            }
            catch
            {
            }
        }
                
        private void doMonitor()
        {
            // If the monitor window is already open, focus it instead of opening another window.
            bool NeedOpenWindow = true;
            try
            {
                // A closed window is no longer visible, so a new one is built; an open one is only
                // focused.
                if (mCallWindow.IsVisible)
                {
                    mCallWindow.Focus();
                    NeedOpenWindow = false;
                }
            }
            catch (Exception) // mCallWindow is null the first time
            {
            }
            if (NeedOpenWindow == true)
            {
                try
                {
                    mCallWindow = new BaseDialog(mDriverLog);
                    mCallWindow.SetTitle(mDriverLog.Title);
                    // The log is filled with the driver's call history before the window is shown.
                    mDriverLog.Update(mInstr.GetHistory());
                    mCallWindow.Owner = WindowMain.Application.MainWindow;
                    mCallWindow.Show();
                }
                catch
                {
                }
            }
        }

        private void ShowPreferences()
        {
            // Allow user to modify display properties.
            Preferences prefs = new Preferences(mDispConfig);
            prefs.Owner = WindowMain.Application.MainWindow;
            prefs.ShowDialog();
        }

        public void DoApplicationClosing(CancelEventArgs cancelArgs)
        {
            // Make sure application settings are current.
            Settings.Default.Save();

            // Make sure the driver is closed.
            try
            {
                if (mInstr != null)
                {
                    mInstr.ApplicationClosing(cancelArgs);
                }
            }
            catch (Exception)
            {
            }
        }

        private void RestartInstr()
        {
            // Close and then re-start the driver/instrument session.
            try
            {
                // Closes the session and starts the driver again so DoConnect can open new
                // addresses. Errors are ignored, so DoConnect still goes on to Open.
                if (mInstr != null)
                {
                    mInstr.CloseInstr();
                    mInstr.StartDriver();
                }
            }
            catch
            {
            }
        }

        private void ShowSelftest()
        {
            // Allow user to execute Self-test.
            Selftest selfTest = new Selftest(mInstr,SelfDialogHeight,SelfDialogWidth);      
            selfTest.Owner = WindowMain.Application.MainWindow;
            selfTest.ShowDialog();
            // The dialog's final size is kept for the next self-test. The setters drop NaN values.
            SelfDialogWidth = selfTest.Width;
            SelfDialogHeight = selfTest.Height;
            selfTest = null;
        }

        public void ShowErrors()
        {
            //Allow the user to monitor Instrument Errors at any time
            Errors errorWin = new Errors(mInstr);
            errorWin.Owner = WindowMain.Application.MainWindow;
            errorWin.ShowDialog();
        }

        public void doRefresh()
        {
            mInstr.Refresh();
        }

        public string Title
        {
            // The resource title followed by the driver's description. This reads mInstr, so it
            // needs the constructor to have run.
            get { return Resources.mainTitle + " " + mInstr.Description; }
        }

        public List<MenuItem> MainMenu
        {
            get { return mInstr.MainMenu; }
        }

        public DisplayConfig DispConfig
        {
            get { return mDispConfig; }
        }

        public int ConnectionStatus
        {
            get { return mConnectionStatus; }
            // Public setter bypasses DoConnect, so callers can set any value, not only the four
            // status codes.
            set { mConnectionStatus = value; }
        }

        public List<string> CurrentAddress
        {
            get { return mCurrentAddr; }
            set { mCurrentAddr = value; }
        }

        public string CurrentOptions
        {
            get { return mCurrentOptions; }
            set { mCurrentOptions = value; }
        }

        public bool CurrentSimulation
        {
            get { return mCurrentSimulation; }
            set { mCurrentSimulation = value; }
        }




        public void HandleAction(object action)
        {
            try
            {
                // An action that is not an ActionCommonItemTags value makes the cast throw, and
                // the error is reported with the action's text.
                switch ((ActionCommonItemTags)action)
                {
                    case ActionCommonItemTags.FileConnect:
                        // The connect result is ignored. The main window info and a driver refresh
                        // run even when the dialog was cancelled.
                        DoConnect();
                        Globals.mainWindow.UpdateInstrInfo();
                        doRefresh();
                        break;
                    case ActionCommonItemTags.FileExit:
                        WindowMain.Application.MainWindow.Close();
                        break;
                    case ActionCommonItemTags.ViewRefresh:
                        doRefresh();
                        break;
                    case ActionCommonItemTags.ViewPreferences:
                        ShowPreferences();
                        break;
                    case ActionCommonItemTags.UtilityReset:
                        // After a reset the driver is refreshed so the displayed settings match
                        // the instrument.
                        mInstr.ResetInstr();

                        //Report the state of new settings.
                        mInstr.Refresh();
                        break;
                    case ActionCommonItemTags.UtilitySelftest:
                        // Allow user to execute Self-test.
                        ShowSelftest();
                        break;
                    case ActionCommonItemTags.UtilityErrors:
                        ShowErrors();
                        break;
                    case ActionCommonItemTags.ToolsMonitor:
                        doMonitor();
                        break;
                    case ActionCommonItemTags.HelpContents:
                        ShowHelp(mInstr.HelpDirectory, mInstr.HelpFile);
                        break;
                    case ActionCommonItemTags.HelpDriver:
                        ShowHelp(mInstr.DriverHelpDirectory, mInstr.DriverHelpFile);
                        break;
                    case ActionCommonItemTags.HelpSupport:
                        ShowSupport();
                        break;
                    case ActionCommonItemTags.HelpAbout:
                        ShowAbout();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                ErrorReporter.ReportError(String.Format("Error handling action: {0}", action), e);
            }
        }
    }
    //End Class
}
