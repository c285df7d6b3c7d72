namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Contract for panels that the main window refreshes and sizes when it hosts them.
    /// </summary>
    public interface IInstrPanel
    {
        /// <summary>
        /// Called whenever a refresh is issued on the Instrument panel
        /// (or by default on each instrument-specific panel).
        /// </summary>
        void DoRefresh();

        /// <summary>
        /// Called when an instrument-specific panel is instantiated on this interface.
        /// </summary>
        /// <returns>The desired height of the panel.</returns>
        double GetStartingHeight();

        /// <summary>
        /// Called when an instrument-specific panel is instantiated on this interface.
        /// </summary>
        /// <returns>The desired width of the panel.</returns>
        double GetStartingWidth();
    }
}
