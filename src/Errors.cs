/*
 * Wraps a new PanelErrors for the instrument in a dialog sized to that panel, which BaseDialog
 * releases when the dialog closes.
 */
using System.Windows;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// The Utility > Errors dialog.
    /// </summary>
    public class Errors : BaseDialog
    {
        public Errors(CommonInstrument instr) : base(new PanelErrors(instr))
        {
            SetTitle(Sfp.Properties.Resources.mainMenuUtilityErrors);
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }
}
