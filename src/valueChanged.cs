namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Value Changed event delegate
    /// </summary>
    /// <param name="value"></param>
    public delegate void valueChanged(double value);
}
