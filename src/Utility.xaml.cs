/*
 * A dialog with tabs for the errors panel and the self-test panel, both bound to the same
 * instrument. SetInitialState clears old self-test output and selects the tab given by its index.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Interaction logic for Utility.xaml
    /// </summary>
    public partial class Utility : BaseDialog
    {

        /// <summary>
        /// Numbers a caller can pass to SetInitialState, which uses its argument directly as the
        /// tab index.
        /// </summary>
        public static int ERROR = 0;
        public static int SELFTEST = 1;
        public static int CAL = 2;

        PanelSelftest ucSelftest = null;
        PanelErrors   ucErrors = null;
        string title;

        public Utility(CommonInstrument gInstr)
        {
            InitializeComponent();

            title = "Utility";
            this.SetTitle(title);

            // The tab contents are cast to the panel types, so content of any other type throws
            // InvalidCastException here. The same instrument goes to both panels.
            ucErrors = (PanelErrors)this.Errors.Content;
            ucErrors.SetInstr(gInstr);

            ucSelftest = (PanelSelftest)this.Selftest.Content;
            ucSelftest.SetInstr(gInstr);
           
        }

        /// <summary>
        /// Clears earlier self-test output, then selects the tab. Any exception is caught and
        /// ignored, so this call never throws to the caller.
        /// </summary>
        public void SetInitialState(int index)
        {
            try
            {
                ucSelftest.setInitialState();
                tabControl1.SelectedIndex = index;
            }
            catch 
            {}
        }
    }
}
