namespace Agilent.ModularInstruments.Common.Sfp {
    /// <summary>
    /// Shared static references set during startup.
    /// </summary>
    public class Globals {
        public static DriverLog callLog;
        public static WindowMain mainWindow;
    }
    //END Class Globals
}
//END Namespace
