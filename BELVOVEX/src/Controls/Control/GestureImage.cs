using Xamarin.Forms;

namespace BELVOVEX.Controls.Control
{
    /// <summary>
    /// The product image that ProductDescription shows full screen.
    /// </summary>
    public class GestureImage : Image
    {
    }
}
