using System.Windows.Controls;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Interaction logic for PanelDisplaySetting.xaml: picks the font of the main window's panel
    /// from the DisplayConfig that is its DataContext.
    /// </summary>
    public partial class PanelDisplaySetting : StackPanel
    {
        public PanelDisplaySetting()
        {
            InitializeComponent();
        }
    }
}
