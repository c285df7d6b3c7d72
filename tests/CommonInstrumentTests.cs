/*
 * Tests CommonInstrument against two small fakes. One checks that supported models are parsed from
 * the driver's delimited SupportedModels text. The other checks that logged error lines collect
 * into a history that also drives the attached status's error flag.
 */
using System.Collections.Generic;
using Xunit;

namespace Agilent.ModularInstruments.Common.Sfp.Tests
{
    public class CommonInstrumentTests
    {
        /// <summary>
        /// Driver fake in which only SupportedModels carries data, taken from the settable Models
        /// field; every other member returns empty text or does nothing.
        /// </summary>
        private class ModelsOnly : IInstr
        {
            public string Models = "";
            public string HwRev { get { return ""; } }
            public string SerialNumber { get { return ""; } }
            public string DriverRev { get { return ""; } }
            public string Id { get { return ""; } }
            public string SupportedModels { get { return Models; } }
            public string InstrumentModel { get { return ""; } }
            public void Start() { }
            public bool Initialize(string address, bool id, bool reset, bool simulation, string[] simModels, string optional) { return true; }
            public void Close() { }
            public void Reset() { }
            public void SelfTest(ref int result, ref string message) { }
            public void GetErrors(ref int count, ref int[] errorCode, ref string[] errorMessage) { }
        }

        private class StatusLog : IStatus
        {
            /// <summary>
            /// Records every ErrorStatus assignment in order, so the exact sequence can be checked.
            /// </summary>
            public List<bool> ErrorStates = new List<bool>();
            public string InstrumentStatus { set { } }
            public bool ErrorStatus { set { ErrorStates.Add(value); } }
            public bool SimulationMode { get { return false; } }
        }

        [Fact]
        public void SupportedModelsSplitsOnCommaAndSemicolonAndDropsEmptyEntries()
        {
            // Splitting on ',' and ';' gives " EX100A", " EX200A", "", "EX300A " and " "; the
            // expected result shows entries trimmed and blank ones dropped.
            CommonInstrument instrument = new CommonInstrument(new ModelsOnly { Models = " EX100A, EX200A;;EX300A , " }, null);

            Assert.Equal(new[] { "EX100A", "EX200A", "EX300A" }, instrument.SupportedModels);
        }

        [Fact]
        public void ErrorHistoryKeepsLoggedLinesAndDrivesTheErrorStatus()
        {
            CommonInstrument instrument = new CommonInstrument(new ModelsOnly(), null);
            // Logged before any status is attached, so ErrorStates gets no entry for it, yet its
            // line still appears in the history.
            instrument.LogError("5,\"Overload\"\n");

            StatusLog status = new StatusLog();
            instrument.Status = status;
            instrument.LogError("7,\"Timeout\"\n");
            Assert.Equal("5,\"Overload\"\n7,\"Timeout\"\n", instrument.ErrorHistory);

            instrument.ClearErrorHistory();
            Assert.Equal("", instrument.ErrorHistory);
            // true comes from the second LogError and false from ClearErrorHistory.
            Assert.Equal(new[] { true, false }, status.ErrorStates);
        }
    }
}
