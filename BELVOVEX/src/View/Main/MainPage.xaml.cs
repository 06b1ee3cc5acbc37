/*
 * Shows a menu page from MainMaster beside a detail area and swaps the detail page by menu name.
 * ChangeDetail builds each detail inside a NavigationPage: Home is native, and every other entry
 * is a WebViewPage. Opening or closing the menu refreshes the user shown in the menu. The back
 * button first closes the menu, then returns to Home, then pops the navigation stack.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using BELVOVEX.Common;
using BELVOVEX.Model;
using BELVOVEX.Services;
using BELVOVEX.View.Main.Detail;
using BELVOVEX.View.Main.Master;

namespace BELVOVEX.View.Main
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage, IDetailService
    {
        MainMaster mm;
		/// <summary>
		/// The master is assigned before ChangeDetail, so the page name must be an entry in
		/// MasterMenulist.
		/// </summary>
		public MainPage(string page)
		{
			InitializeComponent();

            mm = new Master.MainMaster (this);

            this.Master = mm;
            this.ChangeDetail(page);

		}
        /// <summary>
        /// Runs on both opening and closing. The member request for CurrentUser is only made on
        /// opening, and it is not awaited, so RefreshUser may run before it finishes.
        /// </summary>
        public void PresentedChanged(object sender, EventArgs e)
        {
            if (this.IsPresented)
            {
                App.webService.RequestGetMemberAsync(App.CurrentUser.EMAIL);
            }
            mm.RefreshUser();
        }

        public void ChangeDetail(string PageName)
        {
            // masterMenu is null when no entry has this name, and both the Home branch and the
            // last branch read it.
            MasterMenu masterMenu = new MasterMenulist().Menus.FirstOrDefault(o => o.MenuName.Equals(PageName));
            if (PageName == "Home")
            {
                Page newDetail = new Home();
                this.Detail = new NavigationPage(newDetail) {
                    BarBackgroundColor = Color.Black,
                    BarTextColor = Color.White,
                    Title = masterMenu.MenuName
                };
            }
            else if (PageName == "User Profile")
            {
                // The profile address ends with the current user's USER_ID, so CurrentUser must be
                // set.
                string myprofile = "http://members.example/BELVOVEX-View-Contact-MemberProfile.aspx?id=" + App.CurrentUser.USER_ID;
                this.Detail = new NavigationPage(new WebViewPage(myprofile, PageName, this)) {
                    BarBackgroundColor = Color.FromHex("#50add0"),
                    BarTextColor = Color.White,
                    Title = PageName
                };
            }
            else if (PageName == "Seperate")
            {
                // The current detail stays and the menu stays open, because the title icon and
                // closeMasterMenu are skipped.
                return;
            }
            else
            {
                this.Detail = new NavigationPage(new WebViewPage(masterMenu.WebLink, masterMenu.MenuName, this))
                {
                    BarBackgroundColor = masterMenu.Color,
                    BarTextColor = Color.White,
                    Title = masterMenu.MenuName,
                };
            }

            // Every detail built above gets the same title icon.
            NavigationPage.SetTitleIcon(this.Detail, "nav.png");
            closeMasterMenu();
        }
        public void closeMasterMenu()
        {
            this.IsPresented = false;
        }

        /// <summary>
        /// Returning true consumes the back press; returning false leaves it to the platform.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            bool response = false;
            if (this.IsPresented)
            {
                // Only the menu closes; the page shown keeps its menu selection.
                closeMasterMenu();
                return true;
            }
            else if (this.Detail.Navigation.NavigationStack[0].GetType().ToString() != "BELVOVEX.View.Main.Detail.Home")
            {
                ChangeDetail("Home");
                response = true;
            }
            else if (this.Detail.Navigation.NavigationStack.Count > 1)
            {
                // The pop is not awaited, so true is returned before the page leaves.
                this.Detail.Navigation.PopAsync();
                response = true;
            }
            else
            {
                response = false;
            }

            // Each branch below the menu's leaves Home shown, so the menu selection is reset to Home.
            mm.selectedItem = "Home";
            return response;
        }
    }
}
