/*
 * Side-menu page that turns taps into navigation requests on the injected detail service.
 * selectedItem holds the name of the page last shown, so a second tap on the same entry does
 * nothing. A one-shot timer started in the constructor may switch to News once, based on a
 * notification string held on App. IsFromUserProfile records whether the latest navigation came
 * from the profile tap, and RefreshUser acts only in that case.
 */
using BELVOVEX.Common;
using BELVOVEX.Model;
using BELVOVEX.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVEX.View.Main.Master
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMaster : ContentPage
    {
        private IDetailService idm;
        private bool IsFromUserProfile;
        public MainMaster(IDetailService idm)
        {
            InitializeComponent();

            this.idm = idm;
            MasterMenulist menulist = new MasterMenulist();

            menuItemListView.ItemsSource = menulist.Menus;
            menuItemListView.SelectedItem = 0;
            selectedItem = "";

            Device.StartTimer(System.TimeSpan.FromSeconds(2), () =>
            {
                // Runs only when the string is non-empty and the part after its first '*' is
                // empty; clearing it afterwards stops a second switch.
                if (!string.IsNullOrEmpty(App.FromNotificationProductImage) && string.IsNullOrEmpty(App.FromNotificationProductImage.Split('*')[1]))
                {
                    this.idm.ChangeDetail("News");
                    App.FromNotificationProductImage = "";
                }
                // Returning false stops the timer, so this check runs once, two seconds after
                // construction.
                return false;
            });
        }

        public string selectedItem = "";
        async void lvItem_OnTapped(object sender, ItemTappedEventArgs e)
        {
            MasterMenu item = (MasterMenu)e.Item;

            idm.closeMasterMenu();
            // The menu closes on every tap, but navigation happens only when the entry differs
            // from the current one.
            if (item.MenuName != selectedItem)
            {
                if (item.MenuName == "Logout")
                {
                    bool answer = await this.DisplayAlert("Logout", "Are you sure to logout?", "OK", "cancel");
                    if (answer == true)
                    {
                        // selectedItem is left unchanged on logout.
                        AllServices.Logout();
                    }
                }
                else
                {
                    if (App.IsNetworkAvailable)
                    {
                        idm.ChangeDetail(item.MenuName);
                        selectedItem = item.MenuName;
                    }
                    else
                    {
                        // selectedItem is not updated when offline, so tapping the same entry
                        // again retries the navigation.
                        App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
                    }
                }
                IsFromUserProfile = false;
            }
        }

        void UserProfile_OnTapped(object sender, System.EventArgs e)
        {
            string name = "User Profile";
            idm.closeMasterMenu();
            if (selectedItem != name)
            {
                idm.ChangeDetail(name);
                selectedItem = name;
            }
            // This is set even when the profile is already showing, unlike the menu handler, which
            // clears the flag only on a change of page.
            IsFromUserProfile = true;
        }

        public void RefreshUser()
        {
            if (IsFromUserProfile)
            {
                vmMMM.RefreshUser();
            }
        }
    }
}
