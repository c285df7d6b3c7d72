using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// The front panel's main window: the instrument's menu, its panel and a status bar with the
    /// connection and error state.
    /// </summary>
    public partial class WindowMain : Window, IStatus
    {
        private readonly GenericInstrument mGenericInstrument;

        public WindowMain(GenericInstrument genericInstrument)
        {
            InitializeComponent();
            mGenericInstrument = genericInstrument;
            Globals.mainWindow = this;
            genericInstrument.mInstr.Status = this;

            foreach (MenuItem item in genericInstrument.MainMenu)
            {
                mainMenu.Items.Add(item);
            }

            IInstrPanel panel = genericInstrument.mInstr.Panel;
            panelHost.Content = panel;
            Width = panel.GetStartingWidth();
            Height = panel.GetStartingHeight();
            ErrorStatus = false;
            UpdateInstrInfo();
        }

        /// <summary>
        /// The running application, whose MainWindow owns the front panel's dialogs.
        /// </summary>
        public static Application Application
        {
            get { return System.Windows.Application.Current; }
        }

        /// <summary>
        /// Shows the instrument's title and connection state.
        /// </summary>
        public void UpdateInstrInfo()
        {
            Title = mGenericInstrument.Title;
            int status = mGenericInstrument.ConnectionStatus;
            if (status == GenericInstrument.STATUS_SIMULATION)
            {
                InstrumentStatus = Sfp.Properties.Resources.WindowMainStatusSimulation;
            }
            else if (status == GenericInstrument.STATUS_CONNECTED_ADDR)
            {
                InstrumentStatus = Sfp.Properties.Resources.WindowMainStatusConnected + ": " + mGenericInstrument.CurrentAddress[0];
            }
            else if (status == GenericInstrument.STATUS_CONNECTED)
            {
                InstrumentStatus = Sfp.Properties.Resources.WindowMainStatusConnected;
            }
            else
            {
                InstrumentStatus = Sfp.Properties.Resources.WindowMainStatusNotConnected;
            }
        }

        public string InstrumentStatus
        {
            set { statusConnection.Content = value; }
        }

        public bool ErrorStatus
        {
            set { statusError.Content = value ? Sfp.Properties.Resources.WindowMainStatusError : Sfp.Properties.Resources.WindowMainStatusNoError; }
        }

        public bool SimulationMode
        {
            get { return mGenericInstrument.ConnectionStatus == GenericInstrument.STATUS_SIMULATION; }
        }

        /// <summary>
        /// Connects once the window is shown, so that the connect dialog has its owner. A saved
        /// simulation reopens through the connect dialog, because only the dialog gives the
        /// models to simulate.
        /// </summary>
        private void WindowMain_ContentRendered(object sender, EventArgs e)
        {
            string address = mGenericInstrument.CurrentSimulation ? "" : string.Join(";", mGenericInstrument.CurrentAddress.ToArray());
            mGenericInstrument.DoStartup(address, mGenericInstrument.CurrentOptions, mGenericInstrument.CurrentSimulation);
            DataContext = mGenericInstrument.DispConfig;
            UpdateInstrInfo();
        }

        private void MainMenu_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = e.OriginalSource as MenuItem;
            if (item != null && item.Tag is ActionCommonItemTags)
            {
                mGenericInstrument.HandleAction(item.Tag);
            }
        }

        private void WindowMain_Closing(object sender, CancelEventArgs e)
        {
            mGenericInstrument.DoApplicationClosing(e);
        }
    }
}
