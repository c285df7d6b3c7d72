/*
 * Reuses the logical-name dialog to name and describe a connection saved in the IVI Configuration
 * Store, asking for confirmation only when an existing name would be replaced.
 */
using System.Windows.Controls;

namespace Agilent.ModularInstruments.Common.Sfp.Ivi
{
    public class SaveLogicalNameDialog : LogicalNameDialog
    {
        public SaveLogicalNameDialog(AgilentIviConfigStore configStore) :
            this(configStore, "Save Instrument Connection",
                "Enter the name and description of the Instrument Connection to save " +
                "in the IVI Configuration Store or select a current configuration to replace.")
        { }

        /// <summary>
        /// Unlike the open and delete dialogs, neither the combo box nor the description is locked
        /// here.
        /// </summary>
        public SaveLogicalNameDialog(AgilentIviConfigStore configStore, string title, string prompt) : base(configStore)
        {
            Title = title;
            OkButton.Content = "Save";
            InstructionsTextBlock.Text = prompt;
        }

        /// <summary>
        /// Overrides the confirmation prompt in the base class
        /// </summary>
        /// <returns>True if confirmed to overwrite, or if no overwrite is required.</returns>
        protected override bool Confirm()
        {
            // A name not yet in the store needs no prompt and returns true; an existing name
            // returns true only if the message box reports OK.
            if (mConfigStore.LogicalNameItems.Contains(LogicalName))
            {
                string message = string.Format("Are you sure you want to replace '{0}'?", LogicalName);
                return InfoMessage.CloseAction.OK == InfoMessage.ShowMessage("Confirm Delete", message, InfoMessage.ButtonType.YesNo, this);
            }
            return true;
        }
    }
}
