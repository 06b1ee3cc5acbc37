using System;
using Xamarin.Forms;
using BELVOVEX.Controls.Events;
using BELVOVEX.Services;

namespace BELVOVEX.Controls.Control
{
    /// <summary>
    /// A dialog with a text field. Show hands it to the platform's IEntryPopupLoader, which calls
    /// OnPopupClosed when a button closes it.
    /// </summary>
    public class EntryPopup
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Text { get; set; }

        public event EventHandler<EntryPopupClosedArgs> PopupClosed;

        public EntryPopup(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public void OnPopupClosed(EntryPopupClosedArgs args)
        {
            PopupClosed?.Invoke(this, args);
        }

        public void Show()
        {
            DependencyService.Get<IEntryPopupLoader>().ShowPopup(this);
        }
    }
}
