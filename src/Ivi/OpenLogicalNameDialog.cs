/*
 * Reuses the logical-name dialog to choose an existing IVI Configuration Store connection to open,
 * with its OK button labelled Open.
 */
namespace Agilent.ModularInstruments.Common.Sfp.Ivi
{
    public class OpenLogicalNameDialog : LogicalNameDialog
    {
        public OpenLogicalNameDialog(AgilentIviConfigStore configStore) :
            this(configStore, "Open Instrument Connection",
                "Select the name of the Instrument Connection to open " +
                "from the IVI Configuration Store."
                )
        { }

        /// <summary>
        /// Locking the combo box and the description means only listed names can be picked and
        /// nothing is edited.
        /// </summary>
        public OpenLogicalNameDialog(AgilentIviConfigStore configStore, string title, string prompt) : base(configStore)
        {
            Title = title;
            OkButton.Content = "Open";
            InstructionsTextBlock.Text = prompt;
            DescriptionTextBox.IsReadOnly = true;
            LogicalNameComboBox.IsEditable = false;
        }
    }
}
