/*
 * A WPF panel that shows an instrument's error history and exposes bound commands to read new
 * errors, clear the history and close the host window. SetInstr supplies the instrument and loads
 * its saved history into the text box. The read command appends each queued error to the box and
 * the instrument's log. A System.Timers timer is created in both constructors and is started and
 * stopped with the panel's Loaded and Unloaded events.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Timers;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Interaction logic for PanelErrors.xaml
    /// </summary>
    public partial class PanelErrors : DockPanel, INotifyPropertyChanged
    {
        /// <summary>
        /// Passed by ref to GetErrors, with room for 20 entries.
        /// </summary>
        private int[] mErrorCode = new int[20];
        private string[] mErrorMessage = new string[20];
        private int mCount = 0;
        private CommonInstrument mMyInstr = null;
        private bool isEnableConnectBtn = true;
        /// <summary>
        /// Each command is created on first read of its property and then reused.
        /// </summary>
        private RelayCommand mClearCommand = null;
        private RelayCommand mCloseCommand = null;
        private RelayCommand mGetErrorsCommand = null;
        private Timer mTimer; 

        /// <summary>
        /// Builds the panel without an instrument. Commands that use the instrument need SetInstr
        /// to have been called first.
        /// </summary>
        public PanelErrors()
        {
            InitializeComponent();
            this.DataContext = this;
            // The timer runs only while the panel is shown, so a closed panel is let go.
            Loaded += (sender, e) => mTimer.Start();
            Unloaded += (sender, e) => mTimer.Stop();
            // The timer starts here, before Loaded. The Loaded and Unloaded handlers read mTimer
            // when they run, so they act on the latest timer.
            startTimer2(2000);
        }

        public PanelErrors(CommonInstrument gInstr)
        {
            InitializeComponent();
            this.DataContext = this;
            // The timer runs only while the panel is shown, so a closed panel is let go.
            Loaded += (sender, e) => mTimer.Start();
            Unloaded += (sender, e) => mTimer.Stop();
            // The instrument is set before the timer starts.
            SetInstr(gInstr);
            startTimer2(2000);
        }

        
        /// <summary>
        /// The interval is in milliseconds. Each call replaces the timer and stops the previous one
        /// first, so only the newest timer keeps ticking.
        /// </summary>
        public void startTimer2(int interval)
        {
            // Kill any timers started in the past.
            if (mTimer != null)
            {
                mTimer.Stop();
            }

            mTimer = new Timer();
            // No SynchronizingObject is set, so Elapsed is raised on a thread-pool thread. Any
            // text-box work in the handler would have to go through the Dispatcher.
            mTimer.Elapsed += new ElapsedEventHandler(mTimer_Elapsed);
            mTimer.Interval = interval;
            mTimer.Enabled = true;
            mTimer.Start();

        }

        public bool EnableConnectBtn
        {
            get { return isEnableConnectBtn; }
            set
            {
                // Only a real change takes effect. Turning the value off calls TriggerClose, and
                // every change raises PropertyChanged so bindings update.
                if (isEnableConnectBtn != value)
                {
                    isEnableConnectBtn = value;
                    if (!isEnableConnectBtn)
                    {
                        TriggerClose();
                    }
                    Notify("EnableConnectBtn");
                }
            }

        }


        public event PropertyChangedEventHandler PropertyChanged;
        private void Notify(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        private void mTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
        }
        public void TriggerClose()
        {
            
        }

        /// <summary>
        /// Shows the instrument's saved history and scrolls to the newest line. gInstr must not be
        /// null, because it is read at once.
        /// </summary>
        public void SetInstr(CommonInstrument gInstr)
        {
            mMyInstr = gInstr;

            textBoxResults.Text = mMyInstr.ErrorHistory;
            textBoxResults.ScrollToEnd();
        }

        /// <summary>
        /// Appends rather than replaces, so the box keeps earlier output. Example: count 1 with
        /// code 5 and message abc appends 5,"abc", logs that same line, and then adds a blank line.
        /// </summary>
        private void GetInstrumentErrors()
        {
            try
            {
                // The instrument sets the count; array entries beyond it are not read.
                mMyInstr.GetErrors(ref mCount, ref mErrorCode, ref mErrorMessage);

                if (mCount == 0)
                {
                    textBoxResults.AppendText("No Errors\n");
                }
                else
                {
                    for (int i = 0; i < mCount; i++)
                    {
                        string output = mErrorCode[i] + ",\"" + mErrorMessage[i] + "\"\n";
                        textBoxResults.AppendText(output);
                        mMyInstr.LogError(output);
                    }
                    textBoxResults.AppendText("\n");
                }
            }
            catch (System.Exception ex)
            {
                // A failure is written into the box as its message instead of being raised to the
                // command.
                textBoxResults.AppendText("\n" + ex.Message);
            }
            textBoxResults.ScrollToEnd();
        }

        private void DoClose()
        {
            // GetWindow returns null when the panel is not hosted in a window, and then there is
            // nothing to close.
            Window win = Window.GetWindow(this);

            if (win != null)
            {
                win.Close();
            }
        }

        private void  DoClear()
        {
            // The instrument's history is cleared along with the box, so a later SetInstr does not
            // bring the old text back.
            mMyInstr.ClearErrorHistory();
            textBoxResults.Clear();
        }

        public ICommand CloseCommand
        {
            get
            {
                // The command is cached so every binding read gets the same command object.
                if (mCloseCommand == null)
                {
                    mCloseCommand = new RelayCommand(DoClose);
                }
                return mCloseCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (mClearCommand == null)
                {
                    mClearCommand = new RelayCommand(DoClear);
                }
                return mClearCommand;
            }
        }

        public ICommand GetErrors
        {
            get 
            {
                if (mGetErrorsCommand == null)
                {
                    // Reads the instrument's current error queue into the text box when invoked.
                    mGetErrorsCommand = new RelayCommand(GetInstrumentErrors);
                }
                return mGetErrorsCommand; 
            }
        }




    }
}
