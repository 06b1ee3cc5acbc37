/*
 * A StackLayout that stores a start and an end colour and draws nothing itself.
 */
using Xamarin.Forms;

namespace BELVOVEX.Controls.Control
{
    public class GradientColorStack : StackLayout
    {
        public Color StartColor { get; set; }

        public Color EndColor {get;set;}
    }
}
