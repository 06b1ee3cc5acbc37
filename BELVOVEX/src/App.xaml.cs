/*
 * Holds app-wide static state that other pages read and set: the signed-in user, service
 * instances, product and category lists, filter groups and the device position. The constructor
 * loads the XAML and calls Common.AllServices.AutoLogin. It then attaches a handler that stores
 * each reported position and asks for a location. Last, it starts a repeating one-minute timer
 * that calls Common.AllServices.CheckNewNotification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using Plugin.Share;
using Plugin.Share.Abstractions;

using Xamarin.Forms;

using BELVOVEX.Services;
using BELVOVEX.Model;
using BELVOVEX.View;
using BELVOVEX.View.Main;

namespace BELVOVEX
{
	public partial class App : Application
	{

		public static string CurrentVersion = "17.7.28";

        public static UserData CurrentUser;
        public static IWebService webService { get; set; }

        public static IFileService userFileService { get; set; }

        public static IFileService notificationFileService { get; set; }
                
        public static IControlService controlService { get; set; }

        public static string FromNotificationProductImage = "";
        public static string FromWebsiteProductID = "";
        public static bool IsNetworkAvailable = false;
        public static string referrer_link;

        public static List<ProductData> Products { get; set; }

        /// <summary>
        /// Only this collection starts out empty; the List properties above and below stay null
        /// until something assigns them.
        /// </summary>
        public static ObservableCollection<FilterGroup> filterCategories { get; set; } = new ObservableCollection<FilterGroup>();



        public static List<Category> ProductCategories { get; set; }
        public static List<Category> ProductStateCategories { get; set; }
        public static List<Category> AgeCategories { get; set; }
        public static List<Category> GenderCategories { get; set; }
        public static List<Category> LocationCategories { get; set; }

        /// <summary>
        /// Both coordinates stay 0 until the first locationObtained event arrives.
        /// </summary>
        public static double latitude { get; set; }
        public static double longitude { get; set; }
        IMyLocation loc;

        public App()
        {
            InitializeComponent();
            
            Common.AllServices.AutoLogin();

            loc = DependencyService.Get<IMyLocation>();
            // The handler is attached before ObtainMyLocation runs, so a position reported during
            // that call is still stored.
            loc.locationObtained += (sender, e) =>
            {
                latitude = e.lat;
                longitude = e.lng;
            };
            loc.ObtainMyLocation();

            // The first check runs one minute after start-up, not at once, and then every minute
            // while the app runs.
            Device.StartTimer(TimeSpan.FromMinutes(1), () =>
            {
                Common.AllServices.CheckNewNotification();
                return true; // runs again, or false to stop
            });
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
