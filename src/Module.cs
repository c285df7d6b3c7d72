namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// One entry of the connect dialog's list: a discovered chassis or module, a saved instrument,
    /// or a model to simulate.
    /// </summary>
    public class Module
    {
        public string ResourceName { get; set; } = "";
        public string Model { get; set; } = "";
        public string SlotNo { get; set; } = "";
    }
}
