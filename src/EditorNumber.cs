using System.Windows.Controls;
using System.Windows.Input;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// The text box of NumberEditorDialog. It tells the dialog when the user starts editing and
    /// when Enter ends the edit. EditorInt and EditorDouble add the value.
    /// </summary>
    public class EditorNumber : TextBox
    {
        public const int EDIT_BEGIN = 0;
        public const int EDIT_END = 1;

        public event NumericEntry.EditChangedEventHandler EditListener;

        private bool mHasChanged = false;
        /// <summary>
        /// True while ShowText writes the text, so that it does not count as a user change.
        /// </summary>
        private bool mShowingText = false;

        /// <summary>
        /// True once the user has changed the text since the value was last set.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                return mHasChanged;
            }
        }

        /// <summary>
        /// When chars is not empty the editor was opened by typing them, so the text becomes chars
        /// with the caret at its end. Otherwise the whole text is selected.
        /// </summary>
        public void firstChar(string chars)
        {
            if (!string.IsNullOrEmpty(chars))
            {
                Text = chars;
                CaretIndex = Text.Length;
            }
            else
            {
                SelectAll();
            }
        }

        /// <summary>
        /// Shows a value set in code. HasChanged is false afterwards.
        /// </summary>
        protected void ShowText(string text)
        {
            mShowingText = true;
            Text = text;
            mShowingText = false;
            mHasChanged = false;
        }

        /// <summary>
        /// The user's first change raises EDIT_BEGIN.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (!mShowingText && !mHasChanged)
            {
                mHasChanged = true;
                if (EditListener != null)
                {
                    EditListener(EDIT_BEGIN);
                }
            }
        }

        /// <summary>
        /// Enter raises EDIT_END and is marked handled, so that the dialog's default button does
        /// not validate a second time.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                if (EditListener != null)
                {
                    EditListener(EDIT_END);
                }
            }
            else
            {
                base.OnKeyDown(e);
            }
        }
    }
}
