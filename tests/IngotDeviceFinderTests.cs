using System;
using System.Linq;
using Xunit;

namespace Agilent.ModularInstruments.Common.Sfp.Tests
{
    public class IngotDeviceFinderTests
    {
        [Fact]
        public void FindListsEachChassisAndReplacesEarlierResults()
        {
            // The variable is process-wide, so its earlier value is restored in finally.
            string previous = Environment.GetEnvironmentVariable("INGOT_CHASSIS");
            try
            {
                // Entry order sets the expected order of Modules and Chassis.
                Environment.SetEnvironmentVariable("INGOT_CHASSIS", "PXI0::1::BACKPLANE=CH100A;PXI1::2::BACKPLANE=CH200A");
                IngotDeviceFinder finder = new IngotDeviceFinder();
                finder.Find(null, false);

                Assert.Equal(new[] { "PXI0::1::BACKPLANE", "PXI1::2::BACKPLANE" }, finder.Modules.Select(m => m.ResourceName));
                Assert.Equal(new[] { "CH100A", "CH200A" }, finder.Modules.Select(m => m.Model));
                Assert.Equal(new[] { "PXI0::1::BACKPLANE", "PXI1::2::BACKPLANE" }, finder.Chassis);

                Environment.SetEnvironmentVariable("INGOT_CHASSIS", "PXI3::0::BACKPLANE=CH300A");
                // Had results been appended, three entries would appear instead of one.
                finder.Find(null, false);

                Assert.Equal(new[] { "PXI3::0::BACKPLANE" }, finder.Modules.Select(m => m.ResourceName));
                Assert.Equal(new[] { "CH300A" }, finder.Modules.Select(m => m.Model));
                Assert.Equal(new[] { "PXI3::0::BACKPLANE" }, finder.Chassis);
            }
            finally
            {
                Environment.SetEnvironmentVariable("INGOT_CHASSIS", previous);
            }
        }
    }
}
