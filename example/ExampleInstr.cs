using Agilent.ModularInstruments.Common.Sfp;

namespace SfpExample
{
    /// <summary>
    /// A driver that simulates one instrument. There is no hardware behind the example, so a real
    /// address does not open.
    /// </summary>
    public class ExampleInstr : IInstr
    {
        private string mModel = "";

        public string HwRev
        {
            get { return "A"; }
        }

        public string SerialNumber
        {
            get { return "SIM00001"; }
        }

        public string DriverRev
        {
            get { return "1.0.0"; }
        }

        public string Id
        {
            get { return "Example," + mModel + "," + SerialNumber + "," + HwRev; }
        }

        public string SupportedModels
        {
            get { return "EX100A, EX200A"; }
        }

        public string InstrumentModel
        {
            get { return mModel; }
        }

        public void Start()
        {
            // Nothing to show before the panel is used.
        }

        /// <summary>
        /// Opens a simulated session as the first simulated model.
        /// </summary>
        public bool Initialize(string address, bool id, bool reset, bool simulation, string[] simModels, string optional)
        {
            if (!simulation)
            {
                return false;
            }
            mModel = simModels[0];
            return true;
        }

        public void Close()
        {
            // A simulated session holds nothing to release.
        }

        public void Reset()
        {
            // A simulated instrument has no settings of its own to reset.
        }

        public void SelfTest(ref int result, ref string message)
        {
            result = 0;
            message = "Self test passed";
        }

        public void GetErrors(ref int count, ref int[] errorCode, ref string[] errorMessage)
        {
            // A simulated instrument holds no errors.
            count = 0;
        }
    }
}
