using System;
using System.Collections.Generic;
using System.Windows;
using Agilent.ModularInstruments.Common.Sfp;
using Agilent.ModularInstruments.Common.Sfp.Ivi;

namespace SfpExample
{
    /// <summary>
    /// Starts the example front panel: the instrument maker's part that opens the main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application application = new Application();
            GenericInstrument instrument = new GenericInstrument("Segoe UI", new ExampleFactory(), new AgilentIviConfigStore(),
                "PXI?*INSTR", new Dictionary<string, string>(), string.Join(" ", args));
            application.Run(new WindowMain(instrument));
        }
    }
}
