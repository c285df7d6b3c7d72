/*
 * Pairs a unit name with the factor that converts a value in that unit to the base unit, and
 * provides shared instances for frequency, time, voltage and decibel units. A base value is shown
 * by dividing it by Multiplier and read back by multiplying, so 2,500,000 Hz shown in MHz is 2.5.
 */
using System;


namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// A class that defines a list of units and associated multiplier needed to display a value
    /// </summary>
    public class UnitMultiplier
    {
        /// <summary>
        /// The class defines no equality operator, so == between instances compares references.
        /// Code that matches units, such as setUnits, therefore recognises these shared instances
        /// but not new objects with equal fields.
        /// </summary>
        static public readonly UnitMultiplier UNIT_NONE =   new UnitMultiplier(""  , 1      );

        /// <summary>
        /// readonly fixes only the references; DisplayUnits and Multiplier stay settable, and a
        /// change to them is seen everywhere the shared instance is used.
        /// </summary>
        static public readonly UnitMultiplier UNIT_HZ =     new UnitMultiplier("Hz",    1      );
        static public readonly UnitMultiplier UNIT_KHZ =    new UnitMultiplier("kHz",   1000   );
        static public readonly UnitMultiplier UNIT_MHZ =    new UnitMultiplier("MHz",   1000000);
        static public readonly UnitMultiplier UNIT_GHZ =    new UnitMultiplier("GHz",   1000000000);

        static public readonly UnitMultiplier UNIT_S =      new UnitMultiplier("s",     1);
        static public readonly UnitMultiplier UNIT_MS =     new UnitMultiplier("ms",    .001);
        static public readonly UnitMultiplier UNIT_US =     new UnitMultiplier("us",    .000001);
        static public readonly UnitMultiplier UNIT_NS =     new UnitMultiplier("ns",    .000000001);
        static public readonly UnitMultiplier UNIT_PS =     new UnitMultiplier("ps",    .000000000001);

        static public readonly UnitMultiplier UNIT_KV =     new UnitMultiplier("kV",    1000);
        static public readonly UnitMultiplier UNIT_V =     new UnitMultiplier("V",     1);
        static public readonly UnitMultiplier UNIT_MV =     new UnitMultiplier("mV",    .001);
        static public readonly UnitMultiplier UNIT_UV =     new UnitMultiplier("uV",    .000001);
        static public readonly UnitMultiplier UNIT_NV =     new UnitMultiplier("nV",    .000000001);
        static public readonly UnitMultiplier UNIT_PV =     new UnitMultiplier("pV",    .000000000001);

        /// <summary>
        /// Decibel values are logarithmic, so a multiplier of 1 leaves them unscaled.
        /// </summary>
        static public readonly UnitMultiplier UNIT_DB =     new UnitMultiplier("dB",    1);
        static public readonly UnitMultiplier UNIT_DBM =     new UnitMultiplier("dBm",    1);

        
        string  displayUnits;
        double  multiplier;
        /// <summary>
        /// Has the same fields as UNIT_NONE but is a separate instance, so it does not compare
        /// equal to UNIT_NONE with ==.
        /// </summary>
        public UnitMultiplier()
        {
            displayUnits = "";
            multiplier = 1;
        }
        public UnitMultiplier(String theUnits,double theMultiplier)
        {
            displayUnits = theUnits;
            multiplier = theMultiplier;
        }
        public UnitMultiplier(String theUnits)
        {
            displayUnits = theUnits;
            multiplier = 1;
        }
        public String DisplayUnits
        {
            get
            {
                return displayUnits;
            }
            set
            {
                displayUnits = value;
            }
        }
        public double Multiplier
        {
            get
            {
                return multiplier;
            }
            set
            {
                multiplier = value;
            }
        }


    }
}
