using System;

namespace BELVOVEX.Controls.Events
{
    /// <summary>
    /// The button that closed an EntryPopup ("OK" or "Cancel") and the text typed in it.
    /// </summary>
    public class EntryPopupClosedArgs : EventArgs
    {
        public string Button { get; set; }
        public string Text { get; set; }
    }
}
