
namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// The Utility > Self Test dialog, opened at the size it had the last time.
    /// </summary>
    public class Selftest : BaseDialog
    {
        public Selftest(CommonInstrument instr, double height, double width) : base(new PanelSelftest(instr))
        {
            SetTitle(Sfp.Properties.Resources.mainMenuUtilitySelftest);
            Height = height;
            Width = width;
        }
    }
}
