namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Base Instrument Framework Module Factory Class
    /// </summary>
    public interface IInstrumentFactory
    {
        /// <summary>
        /// Create a CommonInstrument (Instr/Panel/Store).
        /// </summary>
        /// <param name="gInstr">The Generic Instrument wrapper that contains the chassis and slot</param>
        /// <returns>A CommonInstrument provided by the manufacturer of the module</returns>
        CommonInstrument CreateInstrument(GenericInstrument gInstr);
    }
}
