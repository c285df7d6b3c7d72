/*
 * Wraps the instrument maker's driver and panel and keeps two text histories. The driver methods
 * here (Open, Start, Close, Reset, SelfTest, GetErrors) call the driver and then log a line
 * through LogCall, which also pushes the whole call history to the call log once one exists. Error
 * text goes into a separate history, and that history sets or clears the main window's error
 * status once Status has been assigned. MainMenu builds the main window's menu tree, with action
 * values as item Tags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using Agilent.ModularInstruments.Common.Sfp.Properties;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// The instrument that the front panel drives: the maker's driver (IInstr) and panel
    /// (IInstrPanel), with the history of the driver calls and of the errors read.
    /// </summary>
    public class CommonInstrument
    {
        /// <summary>
        /// Set once in the constructor. The wrapper methods call the driver through this field, but
        /// Instr also exposes it, so calls made through Instr are not logged.
        /// </summary>
        private readonly IInstr mInstr;
        private readonly IInstrPanel mPanel;
        /// <summary>
        /// Call lines are added with AppendLine. Error text is added with Append and no separator,
        /// so LogError callers supply their own line breaks.
        /// </summary>
        private readonly StringBuilder mHistory = new StringBuilder();
        private readonly StringBuilder mErrorHistory = new StringBuilder();

        public CommonInstrument(IInstr instr, IInstrPanel panel)
        {
            mInstr = instr;
            mPanel = panel;
        }

        public IInstr Instr
        {
            get { return mInstr; }
        }

        public IInstrPanel Panel
        {
            get { return mPanel; }
        }

        /// <summary>
        /// Set by the main window; null until then.
        /// </summary>
        public IStatus Status { get; set; }

        public string Description { get; set; } = "";
        public string HelpDirectory { get; set; } = "";
        public string HelpFile { get; set; } = "";
        public string DriverHelpDirectory { get; set; } = "";
        public string DriverHelpFile { get; set; } = "";
        public string SupportSite { get; set; } = "";
        public string QuickStartHelpPath { get; set; } = "";
        public bool IsMultiDevicesSupported { get; set; }
        public bool ShowDevicesInSimulationEnabled { get; set; }
        public bool ShowLogicalInstruments { get; set; }
        public bool ShowAdvanceOptionsForConnection { get; set; }
        public bool ShowModuleSlotNumbersInDeviceFinder { get; set; }

        /// <summary>
        /// The slot of each address, set before Open.
        /// </summary>
        public List<string> SlotNo { get; set; } = new List<string>();

        /// <summary>
        /// The driver's model list, split on ',' and ';'. For example, " A, B;C" gives A, B and C.
        /// </summary>
        public List<string> SupportedModels
        {
            get
            {
                // The list is rebuilt on each read, and empty pieces are dropped. For example,
                // "EX100A, EX200A" gives EX100A and EX200A, and "A,,B" gives A and B.
                return mInstr.SupportedModels.Split(',', ';').Select(m => m.Trim()).Where(m => m.Length > 0).ToList();
            }
        }

        /// <summary>
        /// Opens a session on the addresses, joined with ';'. A driver exception comes back in ex,
        /// with false.
        /// </summary>
        public bool Open(string[] address, bool simulation, string[] models, string options, out Exception ex)
        {
            ex = null;
            // For example, the addresses {"a", "b"} become "a;b", one string for the driver.
            string addr = string.Join(";", address);
            bool opened;
            try
            {
                // The id check is always on and reset is always off for a session opened here.
                opened = mInstr.Initialize(addr, true, false, simulation, models, options);
            }
            catch (Exception e)
            {
                ex = e;
                // The driver's exception is caught here, so the call is still logged below and the
                // caller sees false and gets the exception in ex.
                opened = false;
            }
            // Logged after the call, so the line ends with the result, whether it succeeded,
            // failed or threw.
            LogCall(string.Format("Initialize(\"{0}\", True, False, {1}, \"{2}\", \"{3}\") = {4}", addr, simulation, string.Join(",", models), options, opened));
            return opened;
        }

        public void DoStartInstr()
        {
            mInstr.Start();
            // Each wrapper logs only after the driver returns, so a driver call that throws leaves
            // no line in the history.
            LogCall("Start()");
        }

        public void StartDriver()
        {
            // Nothing to restart: Initialize opens each new session.
        }

        public void CloseInstr()
        {
            mInstr.Close();
            LogCall("Close()");
        }

        public void ResetInstr()
        {
            mInstr.Reset();
            LogCall("Reset()");
        }

        public void SelfTest(ref int result, ref string message)
        {
            mInstr.SelfTest(ref result, ref message);
            // Result and message are logged as the driver left them.
            LogCall(string.Format("SelfTest() = {0}, \"{1}\"", result, message));
        }

        public void GetErrors(ref int count, ref int[] errorCode, ref string[] errorMessage)
        {
            mInstr.GetErrors(ref count, ref errorCode, ref errorMessage);
            // Only the error count is logged, not the codes or messages.
            LogCall(string.Format("GetErrors() = {0}", count));
        }

        /// <summary>
        /// Closes the driver when the application closes.
        /// </summary>
        public void ApplicationClosing(CancelEventArgs cancelArgs)
        {
            // cancelArgs is not read, so nothing here cancels the closing.
            CloseInstr();
        }

        public void Refresh()
        {
            mPanel.DoRefresh();
        }

        public string GetHistory()
        {
            return mHistory.ToString();
        }

        public void ClearHistory()
        {
            mHistory.Clear();
        }

        /// <summary>
        /// Adds one line to the driver-call history and shows the history in the call log, which
        /// moves itself to the UI thread.
        /// </summary>
        private void LogCall(string line)
        {
            mHistory.AppendLine(line);
            // Without a call log the line is only kept in mHistory. With one, the log receives the
            // full history text each time, not just the new line.
            if (Globals.callLog != null)
            {
                Globals.callLog.Update(GetHistory());
            }
        }

        public string ErrorHistory
        {
            get { return mErrorHistory.ToString(); }
        }

        public void LogError(string line)
        {
            mErrorHistory.Append(line);
            // Before the main window sets Status, errors are only recorded as text, with no status
            // shown.
            if (Status != null)
            {
                Status.ErrorStatus = true;
            }
        }

        public void ClearErrorHistory()
        {
            mErrorHistory.Clear();
            if (Status != null)
            {
                // Clearing the history also clears the error status, so the two stay in step.
                Status.ErrorStatus = false;
            }
        }

        /// <summary>
        /// The main window's menus. Each item's Tag is the ActionCommonItemTags value that
        /// GenericInstrument.HandleAction handles.
        /// </summary>
        public List<MenuItem> MainMenu
        {
            get
            {
                // A new list of new MenuItem objects is built on every read, so each caller gets
                // its own instances. A WPF element can sit under only one parent.
                return new List<MenuItem>
                {
                    NewMenu(Resources.mainMenuFile,
                        NewItem(Resources.mainMenuFileConnect, ActionCommonItemTags.FileConnect),
                        NewItem(Resources.mainMenuFileExit, ActionCommonItemTags.FileExit)),
                    NewMenu(Resources.mainMenuView,
                        NewItem(Resources.mainMenuViewPreferences, ActionCommonItemTags.ViewPreferences),
                        NewItem(Resources.mainMenuViewRefresh, ActionCommonItemTags.ViewRefresh)),
                    NewMenu(Resources.mainMenuUtility,
                        NewItem(Resources.mainMenuUtilityReset, ActionCommonItemTags.UtilityReset),
                        NewItem(Resources.mainMenuUtilityErrors, ActionCommonItemTags.UtilityErrors),
                        NewItem(Resources.mainMenuUtilitySelftest, ActionCommonItemTags.UtilitySelftest)),
                    NewMenu(Resources.mainMenuTools,
                        NewItem(Resources.mainMenuToolsMonitor, ActionCommonItemTags.ToolsMonitor)),
                    NewMenu(Resources.mainMenuHelp,
                        NewItem(Resources.mainMenuHelpContents, ActionCommonItemTags.HelpContents),
                        NewItem(Resources.mainMenuHelpDriver, ActionCommonItemTags.HelpDriver),
                        NewItem(Resources.mainMenuHelpSupport, ActionCommonItemTags.HelpSupport),
                        NewItem(Resources.mainMenuHelpAbout, ActionCommonItemTags.HelpAbout))
                };
            }
        }

        private static MenuItem NewMenu(string header, params MenuItem[] items)
        {
            MenuItem menu = new MenuItem();
            menu.Header = header;
            // Items are added in argument order, which is the order they appear in the menu.
            foreach (MenuItem item in items)
            {
                menu.Items.Add(item);
            }
            return menu;
        }

        private static MenuItem NewItem(string header, ActionCommonItemTags tag)
        {
            MenuItem item = new MenuItem();
            item.Header = header;
            // The Tag carries the action value that selects what the item does. The header is only
            // display text.
            item.Tag = tag;
            return item;
        }
    }
}
