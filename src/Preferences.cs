/*
 * Preferences dialog whose controls bind to the given DisplayConfig. The data context is set
 * before InitializeComponent, so the bindings have their source as soon as the controls are
 * created, and the title comes from resources.
 */
using System.Windows;
using System.Windows.Controls;
using Agilent.ModularInstruments.Common.Sfp;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences : BaseDialog
    {
        public Preferences(DisplayConfig data)
        {
            DataContext = data;
            InitializeComponent();
            SetTitle(Sfp.Properties.Resources.mainMenuViewPreferences);
        }
    }
}
