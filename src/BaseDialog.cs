using System;
using System.Windows;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Base of the front panel's dialogs: a window that is placed over its owner once its content
    /// has its size.
    /// </summary>
    public class BaseDialog : Window
    {
        public BaseDialog()
        {
            ContentRendered += BaseDialog_ContentRendered;
        }

        /// <summary>
        /// A dialog around given content lets go of it when it closes, so that the same content
        /// can be shown again in a new dialog.
        /// </summary>
        public BaseDialog(object content) : this()
        {
            Content = content;
            Closed += (sender, e) => Content = null;
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Centres the dialog over its owner, or over the screen when it has none.
        /// </summary>
        protected virtual void BaseDialog_ContentRendered(object sender, EventArgs e)
        {
            Rect area = Owner != null
                ? new Rect(Owner.Left, Owner.Top, Owner.ActualWidth, Owner.ActualHeight)
                : SystemParameters.WorkArea;
            Left = area.Left + (area.Width - ActualWidth) / 2;
            Top = area.Top + (area.Height - ActualHeight) / 2;
        }
    }
}
