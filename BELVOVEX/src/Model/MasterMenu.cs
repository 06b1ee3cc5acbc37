using Xamarin.Forms;

namespace BELVOVEX.Model
{
    /// <summary>
    /// One entry of the side menu. WebLink is the page a web entry opens; Color is the row's
    /// background and the navigation bar's colour of that page; Icon is an image file name.
    /// </summary>
    public class MasterMenu
    {
        public string MenuName { get; set; }
        public string WebLink { get; set; }
        public Color Color { get; set; }
        public string Icon { get; set; }
    }
}
