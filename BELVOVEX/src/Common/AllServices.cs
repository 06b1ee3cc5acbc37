/*
 * Runs the user session against the backend: sign-up, plain or Facebook login, auto-login at start
 * and logout. Each path either calls Login, which sets MainPage to the home page, or shows the
 * login page, and they fill App's static category lists from App.webService. Login saves the user
 * name through App.userFileService, and AutoLogin reads it back on the next start. Logout
 * overwrites that file with an empty string. App.IsNetworkAvailable is set true once a session
 * path runs to its end, and false when AutoLogin catches any exception.
 */
using BELVOVEX.View.Main;
using BELVOVEX.Model;
using Xamarin.Forms;
using System;
using BELVOVEX.View.Login;

namespace BELVOVEX.Common
{
    public static class AllServices
    {
        /// <summary>
        /// Pops back to the previous page only when CreateNewUserAsync returns true; on false
        /// nothing changes and no message is shown here.
        /// </summary>
        public async static void SignUp(string email, string password, string firstName, string lastName, int ageID, 
            string gender, int locationID)
        {
            if(App.webService.CreateNewUserAsync(email, password, firstName, lastName, false, ageID, gender, locationID))
            {
                await Application.Current.MainPage.Navigation.PopAsync();
            }
        }

        /// <summary>
        /// The home page is set only after the member request, the saved user name and the product
        /// categories, so an exception in any of them leaves the current page in place.
        /// </summary>
        public static void Login(string userName)
        {
            App.webService.RequestGetMemberAsync(userName);
            App.userFileService.WriteTextFile(userName);
            GetProductCategory();
            Application.Current.MainPage = new MainPage("Home");
            App.IsNetworkAvailable = true;
            CheckNewNotification();
        }

        public static void OpenLoginPage()
        {
            Application.Current.MainPage = new NavigationPage(new LoginPage())
            {
                BarBackgroundColor = Color.FromHex("#94c6c1"),
                BarTextColor = Color.White
            };
        }

        public static void LoginWithFacebook(string userName, string firstName, string lastName, int ageID, string gender, int locationID)
        {
            // Facebook accounts are created with an empty password and the Facebook flag set; the
            // result of the create call is ignored and Login runs either way.
            if(!App.webService.RequestCheckIsMemberExists(userName))
            {
                App.webService.CreateNewUserAsync(userName, "", firstName, lastName, true, ageID, gender, locationID);
            }
            Login(userName);
        }

        public static void AutoLogin()
        {
            try { 
                if (App.userFileService.IsFileContentExist())
                {
                    Login(App.userFileService.ReadTextFile());
                }
                else
                {
                    GetSignUpCategory();
                    OpenLoginPage();
                }
                CheckNewNotification();
                App.IsNetworkAvailable = true;
            }
            catch
            {
                // Any exception raised above, from the file read, Login or the category calls,
                // lands here and is treated as being offline.
                App.IsNetworkAvailable = false;
                OpenLoginPage();
            }
        }

        public static void Logout()
        {
            App.userFileService.WriteTextFile("");
            GetSignUpCategory();
            OpenLoginPage();
        }

        public static void CheckNewNotification()
        {
            bool isExist = App.notificationFileService.IsFileContentExist();
            int currentID = 0;
            if(isExist)
            {
                // The notification file holds the last news ID as integer text, so a file
                // containing "42" gives GetNews(42). With no content the ID stays 0, and text that
                // is not an integer makes int.Parse throw.
                currentID = int.Parse(App.notificationFileService.ReadTextFile());
            }
            App.webService.GetNews(currentID);
        }

        public static bool CheckIsNetworkAvailable()
        {
            return App.IsNetworkAvailable;
        }
        
        private static void GetSignUpCategory()
        {
            App.AgeCategories = App.webService.GetCategory("AgeCategory");
            App.GenderCategories = App.webService.GetCategory("GenderCategory");
            App.LocationCategories = App.webService.GetCategory("LocationCategory");
        }

        private static void GetProductCategory()
        {
            App.ProductCategories = App.webService.GetCategory("ProductCategory");
            App.ProductStateCategories = App.webService.GetCategory("ProductStateCategory");
        }

        public static string GetProductDescription(string type)
        {
            string result = "";
            // A pending website product ID is used once and then cleared, so a second call returns
            // "". Any type other than "ProductID" also returns "".
            if (type == "ProductID" && App.FromWebsiteProductID != "")
            {
                result = App.webService.GetProductDescription(type, App.FromWebsiteProductID);
                App.FromWebsiteProductID = "";
            }
            return result;
        }
    }
}
