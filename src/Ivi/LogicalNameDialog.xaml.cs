using System.Windows;
using System.Windows.Controls;

namespace Agilent.ModularInstruments.Common.Sfp.Ivi
{
    /// <summary>
    /// Base of the Open, Save and Delete dialogs: the user picks or types a logical name of the
    /// IVI Configuration Store, sees its description, and confirms with OK.
    /// </summary>
    public partial class LogicalNameDialog : BaseDialog
    {
        protected AgilentIviConfigStore mConfigStore;

        public LogicalNameDialog(AgilentIviConfigStore configStore)
        {
            mConfigStore = configStore;
            InitializeComponent();
            LogicalNameComboBox.ItemsSource = mConfigStore.LogicalNameItems;
        }

        /// <summary>
        /// The name typed or picked in the combo box.
        /// </summary>
        public string LogicalName
        {
            get { return LogicalNameComboBox.Text; }
        }

        public string Description
        {
            get { return DescriptionTextBox.Text; }
        }

        /// <summary>
        /// Asked when OK is pressed with a name; false keeps the dialog open. Subclasses override
        /// it to ask the user.
        /// </summary>
        protected virtual bool Confirm()
        {
            return true;
        }

        private void LogicalNameComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo box text is not yet updated here, so the picked item is read instead.
            if (LogicalNameComboBox.SelectedItem != null)
            {
                DescriptionTextBox.Text = mConfigStore.GetDescription((string)LogicalNameComboBox.SelectedItem);
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (LogicalName.Length == 0)
            {
                return;
            }
            if (Confirm())
            {
                // Setting DialogResult closes the dialog.
                DialogResult = true;
            }
        }
    }
}
