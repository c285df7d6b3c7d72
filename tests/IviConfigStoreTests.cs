/*
 * Writes a small XML store to a temporary file and points IVI_CONFIG_STORE at it. The test expects
 * AgilentIviConfigStore to list the logical names in file order with their descriptions.
 */
using System;
using System.IO;
using Agilent.ModularInstruments.Common.Sfp.Ivi;
using Xunit;

namespace Agilent.ModularInstruments.Common.Sfp.Tests
{
    public class IviConfigStoreTests
    {
        [Fact]
        public void ListsNamesInOrderWithDescriptions()
        {
            string file = Path.GetTempFileName();
            string previous = Environment.GetEnvironmentVariable("IVI_CONFIG_STORE");
            try
            {
                File.WriteAllText(file,
                    "<IviConfigurationStore>" +
                    "<LogicalName Name=\"Scope\" Description=\"Bench scope\"/>" +
                    "<LogicalName Name=\"Awg\" Description=\"Signal source\"/>" +
                    "</IviConfigurationStore>");
                Environment.SetEnvironmentVariable("IVI_CONFIG_STORE", file);

                // No further call precedes the assertions, so the names are expected to be loaded
                // once the store is constructed.
                AgilentIviConfigStore store = new AgilentIviConfigStore();

                Assert.Equal(new[] { "Scope", "Awg" }, store.LogicalNameItems);
                Assert.Equal("Bench scope", store.GetDescription("Scope"));
                Assert.Equal("Signal source", store.GetDescription("Awg"));
                // A name absent from the file yields an empty string.
                Assert.Equal("", store.GetDescription("Unknown"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("IVI_CONFIG_STORE", previous);
                File.Delete(file);
            }
        }
    }
}
