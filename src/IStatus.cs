namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Lets instrument code report status to the main window without depending on its UI type.
    /// </summary>
    public interface IStatus
    {
        /// <summary>
        /// Display the instrument connection status on the UI.
        /// </summary>
        string InstrumentStatus { set; }

        /// <summary>
        /// Display the instrument error status on the UI.
        /// </summary>
        bool ErrorStatus { set; }

        /// <summary>
        /// Flag indicating that the application in currently in simulation mode.
        /// </summary>
        bool SimulationMode { get; }
    }
}
