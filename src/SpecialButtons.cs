/*
 * Names six special buttons; NoAction stands for no button action.
 */
namespace Agilent.ModularInstruments.Common.Sfp
{
    public enum SpecialButtons
    {
        UpButton,
        DownButton,
        MinButton,
        MaxButton,
        ZeroButton,
        NoAction
    }
}
