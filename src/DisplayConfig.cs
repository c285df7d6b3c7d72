using System.ComponentModel;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Display settings that the main window's panel and the Preferences dialog bind to.
    /// </summary>
    public class DisplayConfig : INotifyPropertyChanged
    {
        private string mFontName;

        public DisplayConfig(string defaultFont)
        {
            mFontName = defaultFont;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string FontName
        {
            get { return mFontName; }
            set
            {
                mFontName = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FontName"));
                }
            }
        }
    }
}
