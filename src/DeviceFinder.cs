using System.Collections.Generic;
using Agilent.ModularInstruments.Common.Sfp.Ivi;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Base of the device finders. Keeps the discovery settings that the front panel was started
    /// with.
    /// </summary>
    public class DeviceFinder
    {
        protected AgilentIviConfigStore mConfigStore;
        protected string mDiscoveryFilter = "";
        protected Dictionary<string, string> mVidPidToModelMap = new Dictionary<string, string>();
        protected string mVisaLibrary = "";

        public DeviceFinder()
        {
        }

        public DeviceFinder(AgilentIviConfigStore configStore, string discoveryFilter, Dictionary<string, string> vidPidToModelMap, string visaLibrary)
        {
            mConfigStore = configStore;
            mDiscoveryFilter = discoveryFilter;
            mVidPidToModelMap = vidPidToModelMap;
            mVisaLibrary = visaLibrary;
        }
    }
}
