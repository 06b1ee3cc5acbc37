using Xamarin.Forms;

namespace BELVOVEX.Controls.Control
{
    /// <summary>
    /// The member photo of the side menu; a platform renderer may clip it to a circle.
    /// </summary>
    public class CircleImage : Image
    {
    }
}
