/*
 * Shows a native text-input dialog for an EntryPopup, registered as the Xamarin.Forms
 * IEntryPopupLoader dependency. An EditText prefilled with the popup's text forms the body, and
 * either button returns its caption and the edited text through popup.OnPopupClosed.
 */
using Android.App;
using BELVOVEX.Controls.Control;
using BELVOVEX.Controls.Events;
using BELVOVEX.Droid.Control;
using Xamarin.Forms;
using BELVOVEX.Services;
using Android.Widget;
using Android.Content;

[assembly: Xamarin.Forms.Dependency(typeof(EntryPopupLoader))]
namespace BELVOVEX.Droid.Control
{
    public class EntryPopupLoader : IEntryPopupLoader
    {
        public void ShowPopup(EntryPopup popup)
        {
            var builder = new AlertDialog.Builder(Forms.Context);

            var edit = new EditText(Forms.Context) { Text = popup.Text };

            builder.SetView(edit);

            builder.SetTitle(popup.Title);
            builder.SetMessage(popup.Message);
            builder.SetPositiveButton("OK", (senderAlert, args) =>
            {
                popup.OnPopupClosed(new EntryPopupClosedArgs { Button = "OK", Text = edit.Text });
            });

            builder.SetNegativeButton("Cancel", (senderAlert, args) =>
            {
                // Cancel also carries the edited text, so callers must check Button, not Text, to
                // tell the outcome.
                popup.OnPopupClosed(new EntryPopupClosedArgs { Button = "Cancel", Text = edit.Text });
            });

            builder.Show();
        }
    }
}
