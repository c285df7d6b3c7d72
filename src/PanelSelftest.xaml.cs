/*
 * A panel that runs the instrument's self test on a BackgroundWorker so the UI stays responsive,
 * then prints the outcome. The worker thread stores the result code and message in fields, and the
 * completion handler reads them on the UI thread. The running flag stops a second run from
 * starting while one is in progress.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Interaction logic for PanelSelftest.xaml
    /// </summary>
    public partial class PanelSelftest : DockPanel
    {
        /// <summary>
        /// result and theMessage are written by SelfTest on the worker thread and read in
        /// bgw_WorkerCompleted.
        /// </summary>
        int result;
        string theMessage = "";
        CommonInstrument myInstr = null;
        private BackgroundWorker bgw = new BackgroundWorker();
        bool running = false;

        public PanelSelftest()
        {
            DoInitialize();
        }

        public PanelSelftest(CommonInstrument gInstr)
        {
            DoInitialize();
            SetInstr(gInstr);
        }

        /// <summary>
        /// Shared by both constructors. It wires the worker's handlers once, so every run uses the
        /// same handlers.
        /// </summary>
        public void DoInitialize()
        {
            InitializeComponent();

            bgw.WorkerSupportsCancellation = true;
            bgw.WorkerReportsProgress = false;
            bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgw_WorkerCompleted);
            bgw.DoWork += new DoWorkEventHandler(this.bgw_DoWork);

        }

        /// <summary>
        /// Must be called before a test is run; the worker and the completion handler both use the
        /// instrument.
        /// </summary>
        public void SetInstr(CommonInstrument gInstr)
        {
            myInstr = gInstr;
        }

        public void setInitialState()
        {
            textBoxResults.Text = "";
        }


        private void buttonRun_Click(object sender, RoutedEventArgs e)
        {


            // Clicks are ignored while a test is running, since RunWorkerAsync throws if the
            // worker is still busy.
            if (!running)
            {
                textBoxResults.AppendText("Running Self Test...\n");
                this.Cursor = System.Windows.Input.Cursors.Wait;
                bgw.RunWorkerAsync(this);
                running = true;
            }




        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started the run, so it can update the
        /// text box and cursor directly.
        /// </summary>
        public void bgw_WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            running = false;
            this.Cursor = System.Windows.Input.Cursors.Arrow;


            // A self test that threw shows its exception, not the previous run's result. A nonzero
            // result reads the instrument's error queue into 20-entry buffers. Only count entries
            // are printed.
            if (e.Error != null)
            {
                theMessage = e.Error.Message;
            }
            else if (result != 0)
            {
                int count = 0;
                int[] errCode = new int[20];
                string[] errMessage = new string[20];

                myInstr.GetErrors(ref count, ref errCode, ref errMessage);

                for (int i = 0; i < count; i++)
                {
                    textBoxResults.AppendText(errCode[i] + ",\"" + errMessage[i] + "\"\n");
                }
            }

            // theMessage is printed in every case. After an exception it holds the exception's
            // message.
            textBoxResults.AppendText(theMessage + "\n");
            textBoxResults.ScrollToEnd();
            Globals.callLog.Refresh();
        }

        /// <summary>
        /// Runs on a worker thread. An exception thrown by SelfTest reaches the completion handler
        /// as e.Error.
        /// </summary>
        public void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Sleep for a tenth of a second.
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(10);
            }

            myInstr.SelfTest(ref result, ref theMessage);
        }

    }
}
