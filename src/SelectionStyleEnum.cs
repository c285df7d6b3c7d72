/*
 * Three selection styles, each carrying a Description attribute with a readable label.
 */
using System.ComponentModel;

namespace Agilent.ModularInstruments.Common.Sfp
{
    public enum SelectionStyleEnum
    {
        [Description("Instruments and Modules")]
        Modules_and_Instruments,
        [Description("Modules")]
        Modules,
        [Description("Saved Instruments")]
        Saved_Instruments
    }
}
