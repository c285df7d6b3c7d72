/*
 * Discovers chassis through the ingIOLib interface and lists one entry per chassis holding its
 * resource name and model number. Find clears the chassis and module lists, runs a search, fills
 * the chassis list, then queries each chassis for its model. Modules, Chassis and LogicalNames
 * return the lists themselves, so their contents change on the next Find.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ingIOLib;
using System.Text;
using Microsoft.Win32;

namespace Agilent.ModularInstruments.Common.Sfp
{
	internal class IngotDeviceFinder : DeviceFinder
	{
	    private readonly List<Module> mModuleList;
	    private readonly List<Module> mLogicalNameList;
		private ingIOLib.IngotInterface ingotInterface;
		private static int MAX_INSTR = 20;
	    private List<string> mChassisList;
	    Array mRsc = Array.CreateInstance(typeof(string), MAX_INSTR);

		public IngotDeviceFinder()
		{
		    mModuleList = new List<Module>();
            mLogicalNameList = new List<Module>();
			ingotInterface = new ingIOLib.IngotInterface(false);
			// Test if the INGOT.NET library is installed and registered in the registry.
			ingotInterface.LoadLibrary(false);
            mChassisList = new List<string>();
		}

        public void Find(List<string> supportedModels, bool showSlotNumbers)
        {
            // Both lists are cleared so that repeated Find calls replace results instead of adding
            // to them.
            mChassisList.Clear();
            mModuleList.Clear();

            // The search has to run before GetChassisList, which fills mChassisList with the
            // resources found.
            ingotInterface.Search();
            ingotInterface.GetChassisList(mChassisList);

            foreach (string resource in mChassisList)
            {
                StringBuilder resourceSB = new StringBuilder(resource);
                StringBuilder instrName = new StringBuilder();
                StringBuilder serialNum = new StringBuilder();
                StringBuilder instrModelNum = new StringBuilder();
                uint plugInCount;
                uint slotNumBaseIndex;
                ingotInterface.ingGetChassisInfo(resourceSB, instrName, serialNum, instrModelNum, out plugInCount, out slotNumBaseIndex);

                ingotInterface.ingGetChassisModelNumber(resourceSB, instrModelNum);

                Module DAQM924APXIEModule = new Module();
                // Each entry keeps the chassis resource string unchanged as its name, with the
                // model taken from the builder filled by the two queries above.
                DAQM924APXIEModule.ResourceName = resource;
                DAQM924APXIEModule.Model = instrModelNum.ToString();
                mModuleList.Add(DAQM924APXIEModule);
            }
        } 

	    public List<Module> Modules
	    {
            get { return mModuleList; }
	    }

	    public List<string> Chassis
	    {
            get { return mChassisList; }
	    }

	    public List<Module> LogicalNames
	    {
            get { return mLogicalNameList; }
	    }
	}
}
