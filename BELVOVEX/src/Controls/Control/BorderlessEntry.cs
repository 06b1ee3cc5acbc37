using Xamarin.Forms;

namespace BELVOVEX.Controls.Control
{
    /// <summary>
    /// An Entry of the sign-up form; a platform renderer may draw it without a border.
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }
}
