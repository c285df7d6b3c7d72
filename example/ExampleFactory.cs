using System;
using Agilent.ModularInstruments.Common.Sfp;

namespace SfpExample
{
    /// <summary>
    /// Joins the example driver and panel into the instrument that the front panel drives.
    /// </summary>
    public class ExampleFactory : IInstrumentFactory
    {
        public CommonInstrument CreateInstrument(GenericInstrument gInstr)
        {
            ExampleInstr driver = new ExampleInstr();
            CommonInstrument instrument = new CommonInstrument(driver, new ExamplePanel(driver));
            instrument.Description = "Example Instrument";
            instrument.SupportSite = "https://www.example.com/support";
            instrument.HelpDirectory = AppDomain.CurrentDomain.BaseDirectory;
            instrument.DriverHelpDirectory = AppDomain.CurrentDomain.BaseDirectory;
            return instrument;
        }
    }
}
