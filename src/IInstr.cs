namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Contract each instrument driver wrapper implements so the front panel can connect, query
    /// identity, reset, test and read errors.
    /// </summary>
    public interface IInstr
    {
        /// <summary>
        /// Hardware revision
        /// </summary>
        string HwRev { get; }
        /// <summary>
        /// Instrument serial number
        /// </summary>
        string SerialNumber { get; }
        /// <summary>
        /// Driver Revision number
        /// </summary>
        string DriverRev { get; }
        /// <summary>
        /// Id string of card.
        /// </summary>
        string Id { get; }
        /// <summary>
        /// List of supported modules.
        /// </summary>
        string SupportedModels { get; }
        /// <summary>
        /// Module ID.
        /// </summary>
        string InstrumentModel { get; }

        /// <summary>
        /// Method called to signify create of class and to perform delayed
        /// actions (typically the show of a config dialog).
        /// </summary>
        void Start();

        /// <summary>
        /// This method is called when selecting a module or VIConfiguration
        /// store from the main panel.  It must not instantiate class members.
        /// </summary>
        /// <param name="address">VISA address</param>
        /// <param name="id">Flag to query the instrument at initialization</param>
        /// <param name="reset">Flag to reset instrument at initializiaton</param>
        /// <param name="simulation">Operate in simulate mode</param>
        /// <param name="simModels">Array of models to simulate</param>
        /// <param name="optional">Optional parameters.</param>
        /// <returns>True if successfully opened</returns>
        bool Initialize(string address, bool id, bool reset, bool simulation, string[] simModels, string optional);
        /// <summary>
        /// Closes the connection to the instrument.
        /// </summary>
        void Close();
        /// <summary>
        /// Resets the instrument.
        /// </summary>
        void Reset();
        /// <summary>
        /// Runs the instrument or module self test. 
        /// </summary>
        /// <param name="result">Instrument self test error code. (0 = no error.)</param>
        /// <param name="message">Instrument self test error message.</param>
        void SelfTest(ref int result, ref string message);
        /// <summary>
        /// Deletes the instrument error queue and returns the errors that were stored in the queue since the previous invocation of the GetErrors method.
        /// </summary>
        /// <param name="count">the Number of errors.</param>
        /// <param name="errorCode">Instrunent error code.</param>
        /// <param name="errorMessage">Instrument error message.</param>
        void GetErrors(ref int count, ref int[] errorCode, ref string[] errorMessage);
    }
}
