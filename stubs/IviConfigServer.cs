// Stand-in for the IVI Configuration Server (Ivi.ConfigServer.Interop), the Windows COM component
// of the IVI shared components, which cannot be installed here. It holds only the members that
// AgilentIviConfigStore calls. The store is a plain XML file: a root element holding one
// <LogicalName Name="..." Description="..."/> per logical name. The file is named by the
// IVI_CONFIG_STORE environment variable, else IviConfigurationStore.xml in the program's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Ivi.ConfigServer.Interop
{
    /// <summary>
    /// The IVI Configuration Store: where the master store file is, and the logical names read
    /// from it.
    /// </summary>
    public class IviConfigStore
    {
        private readonly List<IviLogicalName> mLogicalNames = new List<IviLogicalName>();

        /// <summary>
        /// The IVI_CONFIG_STORE environment variable, else IviConfigurationStore.xml in the
        /// program's folder.
        /// </summary>
        public string MasterLocation
        {
            get
            {
                string location = Environment.GetEnvironmentVariable("IVI_CONFIG_STORE");
                if (string.IsNullOrEmpty(location))
                {
                    location = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IviConfigurationStore.xml");
                }
                return location;
            }
        }

        /// <summary>
        /// The logical names in the order of the store file.
        /// </summary>
        public List<IviLogicalName> LogicalNames
        {
            get { return mLogicalNames; }
        }

        /// <summary>
        /// Reads the logical names from the store file; with no file there are no names.
        /// </summary>
        public void Deserialize(string location)
        {
            if (File.Exists(location))
            {
                foreach (XElement element in XDocument.Load(location).Root.Elements("LogicalName"))
                {
                    IviLogicalName logicalName = new IviLogicalName();
                    logicalName.Name = (string)element.Attribute("Name");
                    logicalName.Description = (string)element.Attribute("Description");
                    mLogicalNames.Add(logicalName);
                }
            }
        }
    }

    /// <summary>
    /// One logical name of the store.
    /// </summary>
    public class IviLogicalName
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
