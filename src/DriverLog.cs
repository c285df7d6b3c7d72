/*
 * Shows an instrument driver's call history as text in a docked panel, and lets the user clear it,
 * select all of it or save it to a text file. The text is kept in mCalls. It is filled from the
 * instrument's GetHistory or from the string passed to Update, and UpdateCallLog copies it into
 * textBox1. Update and Refresh may be called from any thread; off the UI thread they call
 * themselves again, synchronously, through the text box's dispatcher. Save As writes mCalls, not
 * the box's current text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.IO;
using Agilent.ModularInstruments.Common.Sfp;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Interaction logic for DriverLog.xaml
    /// </summary>
    public partial class DriverLog : DockPanel
    {
        /// <summary>
        /// Starts as an empty string rather than null, because UpdateCallLog reads its Length.
        /// </summary>
        private String mCalls = "";
        /// <summary>
        /// Instrument whose history is read and cleared; SetInstr replaces it.
        /// </summary>
        private CommonInstrument mInstr;
        private String mTitle;

        public DriverLog(CommonInstrument theInstr)
        {
            this.InitializeComponent();

            mInstr = theInstr;
            mTitle = "Driver Call Log";
            // The constructor reads the history but does not call UpdateCallLog, so the box stays
            // blank until SetInstr, Update or Refresh runs.
            try
            {
                // If GetHistory throws, mCalls stays empty until the next Update.
                mCalls = mInstr.GetHistory();
            } catch(Exception ex)
            {
                ErrorReporter.ReportError("Unexpected exception: " + System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
            this.Focus();
        }

        public void SetInstr(CommonInstrument theInstr)
        {
            mInstr = theInstr;
            try
            {
                mCalls = mInstr.GetHistory();
                UpdateCallLog();

                // Drops any selection left from before, so the new text is not shown highlighted.
                textBox1.SelectionLength = 0;
            }
            catch (Exception ex)
            {
                ErrorReporter.ReportError("Unexpected exception: " + System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        public void Update(String commands)
        {
            // Did we cross the thread boundary?
            if (textBox1.Dispatcher.CheckAccess() == true)
            {
                try
                {
                    mCalls = commands;
                    UpdateCallLog();
                }
                catch (Exception ex)
                {
                    ErrorReporter.ReportError("Unexpected exception: " + System.Reflection.MethodBase.GetCurrentMethod(), ex);
                }
            }
            else
            {
                // Invoke is synchronous: the caller waits while Update runs again on the UI
                // thread, where CheckAccess is true and the first branch stores and shows the
                // text.
                GenericDelegates.NoOutputOneInput<string> _updateLog = Update;
                textBox1.Dispatcher.Invoke(_updateLog, new object[] { commands });
            }
        }

        public void Refresh()
        {
            // Did we cross the thread boundary?
            if (textBox1.Dispatcher.CheckAccess() == true)
            {
                UpdateCallLog();
            }
            else
            {
                // Same marshalling as Update, with an empty argument array because Refresh takes
                // no arguments.
                GenericDelegates.NoOutputNoInput _updateLog = Refresh;
                textBox1.Dispatcher.Invoke(_updateLog, new object[] { });
            }
        }

        private void UpdateCallLog()
        {
            // An undo limit of zero keeps the text box from recording each full replacement of the
            // log in its undo history.
            textBox1.UndoLimit = 0;
            if (mCalls.Length > 0)
            {
                textBox1.Text = mCalls;
                // Scrolls so the most recent calls, which are at the end of the text, are visible.
                textBox1.ScrollToEnd();
            }
            else
            {
                textBox1.Clear();
            }
        }

        private void buttonClear_Click(object sender, RoutedEventArgs e)
        {
            // Clears the driver's history, the kept text and the view, so Refresh or Save As
            // afterwards do not bring the cleared calls back.
            mInstr.ClearHistory();
            mCalls = "";
            textBox1.Clear();
        }

        public String Title
        {
            get
            {
                return mTitle;
            }
        }

        private void menu1_PreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only Save As and Select All are decided here; other commands are left to other
            // handlers. Both are enabled only while the box shows text, and marking the event
            // handled stops further routing of the query.
            if (e.Command == ApplicationCommands.SaveAs ||
                e.Command == ApplicationCommands.SelectAll)
            {
                if (textBox1.Text.Length > 0)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
                e.Handled = true;
            }
        }

        private void DoSave()
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = "Commands"; // Default file name
                dlg.DefaultExt = ".txt"; // Default file extension
                dlg.Filter = "Text File (*.txt)|*.txt"; // Filter files by extension

                // Show save file dialog box
                Nullable<bool> result = dlg.ShowDialog();

                // Process save file dialog box results
                if (result == true)
                {
                    // Save document
                    string filename = dlg.FileName;
                    try
                    {
                        TextWriter writer = new StreamWriter(filename);
                        // Writes the kept history, not the text box contents; WriteLine adds a
                        // trailing line break.
                        writer.WriteLine(mCalls);
                        if (writer != null)
                        {
                            writer.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        // File errors report only the exception message; errors from the dialog
                        // itself reach the outer handler along with the full exception.
                        ErrorReporter.ReportError("Error writing to file.  " + ex.Message);
                    }
                }
            } catch(Exception ex)
            {
                ErrorReporter.ReportError( "Unexpected exception: " + System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void MenuItemFile_Click(object sender, RoutedEventArgs e)
        {
            DoSave();
        }

        private void MenuItemSelectAll_Click(object sender, RoutedEventArgs e)
        {
            textBox1.SelectAll();
            // Focus goes back to the box so that the selection is shown highlighted.
            textBox1.Focus();
        }
    }
}
