/*
 * Reuses the logical-name dialog to pick an existing IVI Configuration Store connection for
 * deletion: it relabels the inherited controls, then asks for a Yes/No confirmation naming the
 * chosen entry.
 */
namespace Agilent.ModularInstruments.Common.Sfp.Ivi
{
    public class DeleteLogicalNameDialog : LogicalNameDialog
    {
        public DeleteLogicalNameDialog(AgilentIviConfigStore configStore) :
            this(configStore, "Delete Instrument Connection",
                "Select the name of the Instrument Connection to delete " +
                "from the IVI Configuration Store."
                )
        { }

        /// <summary>
        /// Making the description read-only and the combo box non-editable limits the choice to
        /// names already listed, so no new name can be typed.
        /// </summary>
        public DeleteLogicalNameDialog(AgilentIviConfigStore configStore, string title, string prompt) : base(configStore)
        {
            Title = title;
            OkButton.Content = "Delete";
            InstructionsTextBlock.Text = prompt;
            DescriptionTextBox.IsReadOnly = true;
            LogicalNameComboBox.IsEditable = false;
        }

        /// <summary>
        /// Returns true only when the message box reports OK for the named entry.
        /// </summary>
        protected override bool Confirm()
        {
            string message = string.Format("Are you sure you want to delete '{0}'?", LogicalName);
            return InfoMessage.CloseAction.OK == InfoMessage.ShowMessage("Confirm Delete", message, InfoMessage.ButtonType.YesNo, this);
        }
    }
}
