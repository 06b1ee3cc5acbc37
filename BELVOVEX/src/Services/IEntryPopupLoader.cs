/*
 * Contract with a single method that shows the given EntryPopup.
 */
using BELVOVEX.Controls.Control;

namespace BELVOVEX.Services
{
    public interface IEntryPopupLoader
    {
        void ShowPopup(EntryPopup reference);
    }
}
