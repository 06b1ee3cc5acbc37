/*
 * Each instance builds its own list of four fixed side-menu entries, in display order: Home, News,
 * a separator and Logout. Only News has a WebLink, and the separator has neither link nor icon, so
 * those properties stay null.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace BELVOVEX.Model
{
    /// <summary>
    /// The side menu's entries in the order they are listed.
    /// </summary>
    public class MasterMenulist
    {
        public List<MasterMenu> Menus { get; set; }

        public MasterMenulist()
        {
            // Built fresh in every constructor call, so changing one instance's Menus leaves other
            // instances unchanged.
            Menus = new List<MasterMenu>
            {
                new MasterMenu
                {
                    MenuName = "Home",
                    Color = Color.FromHex("#94C6C1"),
                    Icon = "home.png"
                },
                new MasterMenu
                {
                    MenuName = "News",
                    WebLink = "http://promo.example/news.aspx",
                    Color = Color.FromHex("#50ADD0"),
                    Icon = "news.png"
                },
                // A separator row: MainPage.ChangeDetail ignores it.
                new MasterMenu
                {
                    MenuName = "Seperate",
                    Color = Color.FromHex("#F1C3D0")
                },
                new MasterMenu
                {
                    MenuName = "Logout",
                    Color = Color.FromHex("#E08283"),
                    Icon = "logout.png"
                }
            };
        }
    }
}
