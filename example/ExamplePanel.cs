/*
 * Stacks a text block with the driver's model and Id above a labelled frequency entry. The
 * constructor builds the controls once, and the text changes only when DoRefresh runs. The two
 * size methods give the main window its starting size.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Agilent.ModularInstruments.Common.Sfp;

namespace SfpExample
{
    /// <summary>
    /// The example instrument's panel: the driver's model and Id, and one number entry.
    /// </summary>
    public class ExamplePanel : StackPanel, IInstrPanel
    {
        private readonly ExampleInstr mDriver;
        private readonly TextBlock mInfo = new TextBlock();

        public ExamplePanel(ExampleInstr driver)
        {
            mDriver = driver;
            Margin = new System.Windows.Thickness(8);
            Children.Add(mInfo);

            NumericEntry frequency = new NumericEntry();
            frequency.UnitList = new List<UnitMultiplier> { UnitMultiplier.UNIT_HZ, UnitMultiplier.UNIT_KHZ, UnitMultiplier.UNIT_MHZ };
            frequency.DisplayUnits = UnitMultiplier.UNIT_MHZ;
            // Resolution, Min and Max are in the same base units as Value, so the arrows step by
            // 1000 of those whatever the MHz display shows.
            frequency.Resolution = 1000;
            frequency.Min = 0;
            frequency.Max = 100000000;
            Children.Add(new Label { Content = "Frequency:" });
            Children.Add(frequency);
        }

        public void DoRefresh()
        {
            // Before Initialize succeeds the model is empty, so this shows "Example,,SIM00001,A"
            // as the Id.
            mInfo.Text = "Model: " + mDriver.InstrumentModel + "\nId: " + mDriver.Id;
        }

        public double GetStartingHeight()
        {
            return 300;
        }

        public double GetStartingWidth()
        {
            return 400;
        }
    }
}
