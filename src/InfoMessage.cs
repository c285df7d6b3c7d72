/*
 * Shows a modal message box with one of four button sets and returns which button closed it.
 * ShowMessage picks the owner, falling back to Globals.mainWindow. When it is called off that
 * window's thread, it calls itself again through the owner's dispatcher and returns that result.
 * Each button handler records a CloseAction in _closeAction before closing, and ShowMessage
 * returns that field once ShowDialog returns. ShowError and ShowWarning are Close-button shortcuts
 * with fixed titles.
 */
using System.Windows;
using Agilent.ModularInstruments.Common.Sfp;

namespace Agilent.ModularInstruments.Common.Sfp
{
    public partial class InfoMessage : BaseDialog
    {
        #region Enums
        public enum ButtonType
        {
            Close,
            OkCancel,
            YesNo,
            YesNoCancel
        }
        public enum CloseAction
        {
            /// <summary>
            /// OK and Yes share the value 1, so a Yes answer compares equal to CloseAction.OK, and
            /// a test against either name matches the other.
            /// </summary>
            Cancel = 0, OK = 1, Yes = 1, No = 2
        }

        #endregion


       
        #region Variables
        /// <summary>
        /// Set by the button handlers; a dialog closed any other way keeps the default 0, which is
        /// Cancel.
        /// </summary>
        CloseAction _closeAction;
        #endregion

        #region Constructors
        public InfoMessage()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods
        public static CloseAction ShowMessage(string title, string message, ButtonType buttons, Window owner)
        {
            Window ownerWindow = owner == null ? Globals.mainWindow : owner;
            // With no owner at all, the dialog is built on the calling thread. Otherwise it must
            // be built on the owner's thread, since the owner is assigned to it.
            if (ownerWindow == null || ownerWindow.Dispatcher.CheckAccess())
            {
                InfoMessage dlg = new InfoMessage();
                dlg.SetTitle(title);
                dlg.Owner = ownerWindow;
                dlg.messageBox1.Clear();
                dlg.messageBox1.AppendText(message);
                // For each ButtonType, exactly one panel is made visible and the other three are
                // hidden.
                if (buttons == ButtonType.Close)
                {
                    dlg.panelClose.Visibility = Visibility.Visible;
                    dlg.panelOkCancel.Visibility = Visibility.Hidden;
                    dlg.panelYesNo.Visibility = Visibility.Hidden;
                    dlg.panelYesNoCancel.Visibility = Visibility.Hidden;
                }
                else if (buttons == ButtonType.OkCancel)
                {
                    dlg.panelClose.Visibility = Visibility.Hidden;
                    dlg.panelOkCancel.Visibility = Visibility.Visible;
                    dlg.panelYesNo.Visibility = Visibility.Hidden;
                    dlg.panelYesNoCancel.Visibility = Visibility.Hidden;
                }
                else if (buttons == ButtonType.YesNo)
                {
                    dlg.panelClose.Visibility = Visibility.Hidden;
                    dlg.panelOkCancel.Visibility = Visibility.Hidden;
                    dlg.panelYesNo.Visibility = Visibility.Visible;
                    dlg.panelYesNoCancel.Visibility = Visibility.Hidden;
                }
                else if (buttons == ButtonType.YesNoCancel)
                {
                    dlg.panelClose.Visibility = Visibility.Hidden;
                    dlg.panelOkCancel.Visibility = Visibility.Hidden;
                    dlg.panelYesNo.Visibility = Visibility.Hidden;
                    dlg.panelYesNoCancel.Visibility = Visibility.Visible;
                }
                dlg.ShowDialog();
                return dlg._closeAction;
            }
            else
            {
                // The resolved owner, never null here, is passed on, so the repeated call finds
                // CheckAccess true and shows the dialog. Dispatcher.Invoke blocks until that call
                // returns its CloseAction, which is then unboxed.
                GenericDelegates.OneOutputFourInputs<CloseAction, string, string, ButtonType, Window> _showDialog = ShowMessage;
                return (CloseAction)ownerWindow.Dispatcher.Invoke(_showDialog, new object[] { title, message, buttons, ownerWindow });
            }
        }

        public static CloseAction ShowMessage(string title, string message, ButtonType buttons)
        {
            return ShowMessage(title, message, buttons, null);
        }

        public static void ShowError(string message)
        {
            ShowMessage("Error", message, ButtonType.Close, null);
        }
        public static void ShowError(string message, Window owner)
        {
            ShowMessage("Error", message, ButtonType.Close, owner);
        }
        public static void ShowWarning(string message)
        {
            ShowMessage("Warning", message, ButtonType.Close, null);
        }
        public static void ShowWarning(string message, Window owner)
        {
            ShowMessage("Warning", message, ButtonType.Close, owner);
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            _closeAction = CloseAction.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            _closeAction = CloseAction.Cancel;
            Close();
        }

        private void buttonYes_Click(object sender, RoutedEventArgs e)
        {
            // Yes is recorded as OK, which has the same value as Yes.
            _closeAction = CloseAction.OK;
            Close();
        }

        private void buttonNo_Click(object sender, RoutedEventArgs e)
        {
            // No has the value 2, distinct from both OK and Cancel.
            _closeAction = CloseAction.No;
            Close();
        }
        #endregion
    }
}
