/*
 * Fills a read-only text box with the instrument's description and its driver's identity, read
 * once when the dialog is built. The dialog sizes itself to that text, and BaseDialog centres it
 * once it is rendered.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// The Help > About dialog: the instrument's description and its driver's identity.
    /// </summary>
    public class About : BaseDialog
    {
        public About(CommonInstrument instr)
        {
            SetTitle(Sfp.Properties.Resources.mainMenuHelpAbout);
            SizeToContent = SizeToContent.WidthAndHeight;
            IInstr driver = instr.Instr;
            TextBox text = new TextBox();
            text.IsReadOnly = true;
            text.Margin = new Thickness(8);
            // Read-only keeps the lines selectable while stopping edits.
            text.Text = instr.Description + "\n\n" +
                "Model: " + driver.InstrumentModel + "\n" +
                "Id: " + driver.Id + "\n" +
                "Serial Number: " + driver.SerialNumber + "\n" +
                "Hardware Revision: " + driver.HwRev + "\n" +
                "Driver Revision: " + driver.DriverRev;
            Content = text;
        }
    }
}
