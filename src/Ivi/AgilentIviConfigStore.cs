using System.Collections.Generic;
using Ivi.ConfigServer.Interop;

namespace Agilent.ModularInstruments.Common.Sfp.Ivi
{
    /// <summary>
    /// The project's view of the IVI Configuration Store: the logical names of the master store
    /// and their descriptions, read once through the IVI Configuration Server.
    /// </summary>
    public class AgilentIviConfigStore
    {
        private readonly IviConfigStore mStore = new IviConfigStore();
        private readonly List<string> mLogicalNameItems = new List<string>();

        public AgilentIviConfigStore()
        {
            mStore.Deserialize(mStore.MasterLocation);
            foreach (IviLogicalName logicalName in mStore.LogicalNames)
            {
                mLogicalNameItems.Add(logicalName.Name);
            }
        }

        /// <summary>
        /// The logical names in the store's order.
        /// </summary>
        public List<string> LogicalNameItems
        {
            get { return mLogicalNameItems; }
        }

        /// <summary>
        /// The stored description of the logical name, or "" for a name the store does not hold.
        /// </summary>
        public string GetDescription(string logicalName)
        {
            foreach (IviLogicalName item in mStore.LogicalNames)
            {
                if (item.Name == logicalName)
                {
                    return item.Description;
                }
            }
            return "";
        }
    }
}
