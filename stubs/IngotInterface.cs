// Stand-in for the INGOT chassis discovery library (ingIOLib), which reaches PXI chassis hardware
// that is not here. It holds only the members that IngotDeviceFinder calls. The chassis it finds
// come from the environment variable INGOT_CHASSIS: entries "resource=model" separated by ';'.
// Unset, it finds none. Names, serial numbers and slot counts are not given and stay empty or 0.
using System;
using System.Collections.Generic;
using System.Text;

namespace ingIOLib
{
    public class IngotInterface
    {
        private readonly Dictionary<string, string> mModels = new Dictionary<string, string>();
        private readonly List<string> mResources = new List<string>();

        public IngotInterface(bool loadLibrary)
        {
        }

        public void LoadLibrary(bool showErrors)
        {
        }

        /// <summary>
        /// Reads INGOT_CHASSIS again, so each search sees the current setting.
        /// </summary>
        public void Search()
        {
            mModels.Clear();
            mResources.Clear();
            string setting = Environment.GetEnvironmentVariable("INGOT_CHASSIS") ?? "";
            foreach (string entry in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Split(new[] { '=' }, 2);
                string resource = parts[0].Trim();
                mResources.Add(resource);
                mModels[resource] = parts.Length > 1 ? parts[1].Trim() : "";
            }
        }

        public void GetChassisList(List<string> chassisList)
        {
            chassisList.AddRange(mResources);
        }

        public void ingGetChassisInfo(StringBuilder resource, StringBuilder name, StringBuilder serial, StringBuilder model, out uint plugInCount, out uint slotNumBaseIndex)
        {
            plugInCount = 0;
            slotNumBaseIndex = 0;
            ingGetChassisModelNumber(resource, model);
        }

        /// <summary>
        /// Replaces the builder's text with the model, so a builder that already holds it is not
        /// appended to.
        /// </summary>
        public void ingGetChassisModelNumber(StringBuilder resource, StringBuilder model)
        {
            string found;
            mModels.TryGetValue(resource.ToString(), out found);
            model.Clear().Append(found ?? "");
        }
    }
}
