/*
 * Home page code-behind for a product list. The constructor fills the filter groups and the two
 * category pickers, then a one-shot timer creates and binds the view model and may open
 * ProductDescription pages. Tap handlers read the tapped ProductData from the gesture parameter
 * and either navigate or pass it to ShowApplication, which opens the dialer, map, browser or share
 * sheet. The filter code keeps expanded flags on _allGroups, rebuilds _expandedGroups from them,
 * and slides the side panel in and out.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BELVOVEX.Common;
using BELVOVEX.Model;
using BELVOVEX.ViewModel;
using Plugin.Share;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVEX.View.Main.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home : ContentPage
    {
        /// <summary>
        /// Assigned only inside the timer callback, so it is null for the first two seconds after
        /// construction.
        /// </summary>
        private vmHome hm;

        #region Filter
        private ObservableCollection<FilterGroup> _allGroups;
        /// <summary>
        /// Holds fresh copies of each filter group in the same order as _allGroups, with categories
        /// only for expanded groups; it is replaced on every UpdateListContent call.
        /// </summary>
        private ObservableCollection<FilterGroup> _expandedGroups;
        private bool _PanelShowing;
        #endregion
        
        public Home()
        {
            InitializeComponent();


            #region Filter
            // Same collection object as App.filterCategories, so toggling Expanded here changes
            // the groups held by App.
            _allGroups = App.filterCategories;
            UpdateListContent();

            CategoryPicker.ItemsSource = App.ProductCategories.Select(o => o.NAME).ToList();
            CategoryPicker.SelectedIndex = 0;
            StateCategoryPicker.ItemsSource = App.ProductStateCategories.Select(o => o.NAME).ToList();
            StateCategoryPicker.SelectedIndex = 0;
            #endregion

            // The callback returns false, so it runs once, two seconds after the page is built.
            Device.StartTimer(TimeSpan.FromSeconds(2), () =>
            {
                hm = new vmHome(this);
                BindingContext = hm;

                // A non-empty description and a notification image can both be present, in which
                // case two ProductDescription pages are pushed one after the other.
                string productDescription = AllServices.GetProductDescription("ProductID");
                if (productDescription != "")
                {
                    Navigation.PushAsync(new ProductDescription("Image*" + productDescription));
                }

                if(!string.IsNullOrEmpty(App.FromNotificationProductImage))
                {
                    // Expects at least one '*'; the segment after the first '*' is passed on, e.g.
                    // "x*abc.jpg" gives "Image*abc.jpg".
                    var productParameters = App.FromNotificationProductImage.Split('*');
                    Navigation.PushAsync(new ProductDescription("Image*" + productParameters[1]));
                }

                return false; // True = Repeat again, False = Stop the timer

            });
        }

        private void Label_OnTapped(object sender, EventArgs e)
        {
            if (App.IsNetworkAvailable)
            {
                // The gesture's parameter must be a ProductData item or this cast throws.
                ProductData data = (ProductData)((TappedEventArgs)e).Parameter;
                if (data.ProductDescription != "")
                {
                    // Passes a prefix plus the id, e.g. "Description*42"; unlike ShowApplication
                    // this checks App.IsNetworkAvailable rather than calling AllServices.
                    Navigation.PushAsync(new ProductDescription("Description*" + data.ProductID));
                }
            }
            else
            {
                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
            }
        }

        private void Product_OnTapped(object sender, EventArgs e)
        {
            ProductData data = (ProductData)((TappedEventArgs)e).Parameter;
            // No network check here, unlike the other tap handlers.
            Navigation.PushAsync(new ProductDescription("Image*" + data.ProductImage));
        }

        private void ButtonPhone_OnTapped(object sender, EventArgs e)
        {
            ProductData data = (ProductData)((TappedEventArgs)e).Parameter;
            ShowApplication("Phone", data);
        }

        private void ButtonMap_OnTapped(object sender, EventArgs e)
        {
            ProductData data = (ProductData)((TappedEventArgs)e).Parameter;
            ShowApplication("Address", data);
        }

        private void ButtonWebsite_OnTapped(object sender, EventArgs e)
        {
            ProductData data = (ProductData)((TappedEventArgs)e).Parameter;
            ShowApplication("Web", data);
        }

        private void ButtonShare_OnTapped(object sender, EventArgs e)
        {
            ProductData data = (ProductData)((TappedEventArgs)e).Parameter;
            ShowApplication("Share", data);
        }

        /// <summary>
        /// Dispatches on the type string; an unknown type or an empty merchant field does nothing,
        /// and a missing network shows the toast instead.
        /// </summary>
        private async void ShowApplication(string type, ProductData item)
        {
            if (AllServices.CheckIsNetworkAvailable())
            {
                if (type == "Phone")
                {
                    if (item.MerchantMobile != "")
                    {
                        Device.OpenUri(new Uri("tel:" + item.MerchantMobile));
                    }
                }
                else if (type == "Address")
                {
                    if (item.MerchantAddress != "")
                    {
                        // The address is URL-encoded into a geo query, e.g. "12 Main St" becomes
                        // "geo:0,0?q=12+Main+St".
                        Device.OpenUri(new Uri(string.Format("geo:0,0?q={0}", System.Net.WebUtility.UrlEncode(item.MerchantAddress))));
                    }
                }
                else if (type == "Web")
                {
                    if (item.MerchantURL != "")
                    {
                        // The URL goes through CheckWebsiteFormat before the browser opens it.
                        CrossShare.Current.OpenBrowser(Common.Utils.CheckWebsiteFormat(item.MerchantURL));
                    }
                }
                else if (type == "Share")
                {
                    string shareContent = Utils.GetShareContent(item.ProductItemID.ToString());
                    if (shareContent != "")
                    {
                        CrossShare.Current.ShareLink(shareContent);
                    }
                }
            }
            else
            {
                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
            }
        }

        #region Filter
        private void HeaderTapped(object sender, EventArgs e)
        {
            var tappedGroup = (FilterGroup)((Button)sender).CommandParameter;
            // The tapped button carries a copy from _expandedGroups; because both lists have one
            // entry per group in the same order, its index there locates the original in
            // _allGroups, whose flag is flipped before the lists are rebuilt.
            _allGroups[_expandedGroups.IndexOf(tappedGroup)].Expanded = !_allGroups[_expandedGroups.IndexOf(tappedGroup)].Expanded;
            UpdateListContent();
        }

        // build the collection of items to show in the list based on the filter groups 
        // current expanded state
        private void UpdateListContent()
        {
            _expandedGroups = new ObservableCollection<FilterGroup>();
            foreach (FilterGroup group in _allGroups)
            {
                // A collapsed group still gets a copy with its title and flag, so its header stays
                // in the list; no categories are added to it.
                var newGroup = new FilterGroup(group.Title, group.Expanded);

                if (group.Expanded)
                    foreach (FilterData data in group.categories)
                        newGroup.categories.Add(data);

                _expandedGroups.Add(newGroup);
            }
        }

        private bool PanelShowing
        {
            get { return _PanelShowing; }
            set
            {
                _PanelShowing = value;
            }
        }

        /// <summary>
        /// Flips PanelShowing first, then animates to the new state.
        /// </summary>
        private async void AnimatePanel()
        {
            PanelShowing = !PanelShowing;

            if (PanelShowing)
            {
                tbiFilter.Icon = "cancel.png";

                foreach (var child in _panel.Children)
                    child.Scale = 0;

                // Opens to the right two thirds of the layout, e.g. a width of 900 gives x = 300
                // and width 600.
                var newBounds = new Rectangle((_layout.Width / 3), _panel.Y, ((_layout.Width / 3) * 2), _panel.Height);
                await _panel.LayoutTo(newBounds, 250, Easing.CubicIn);

                // Children pop one at a time, 500 ms each, because every scale step is awaited.
                foreach (var child in _panel.Children)
                {
                    await child.ScaleTo(1.2, 250, Easing.CubicIn);
                    await child.ScaleTo(1, 250, Easing.CubicOut);
                }
            }
            else
            {
                tbiFilter.Icon = "filter.png";

                // Moves the panel's left edge to the layout's right edge, off screen, keeping its
                // width.
                var newBounds = new Rectangle(_layout.Width, _panel.Y, ((_layout.Width / 3) * 2), _panel.Height);
                await _panel.LayoutTo(newBounds, 200, Easing.CubicOut);

                foreach (var child in _panel.Children)
                    child.Scale = 0;
            }
        }

        private void ChangeBackgroundColor()
        {
            int repeatCount = 0;

            // repeatCount picks the direction: while it is 0 the grey goes from white to black (1
            // - v), after that from black to white; repeat continues only while it is below 1.
            _layout.Animate("changeBG", new Animation(v => // v could be a number from 0-1
            {
                if (repeatCount == 0)
                    _layout.BackgroundColor = Color.FromRgb(1 - v, 1 - v, 1 - v);
                else
                    _layout.BackgroundColor = Color.FromRgb(v, v, v);
            }, 0, 1), rate: 16, length: 1750, finished: (v, c) => repeatCount++, repeat: () => repeatCount < 1);
            // 16ms = 60 fps, you could choose a number between v = 0-1 and change RGB values accordingly
        }

        void btnClicked(System.Object sender, System.EventArgs e)
        {
            AnimatePanel();
        }

        /// <summary>
        /// A category change toggles the panel too, so picking a value closes an open panel.
        /// </summary>
        void CategoryChange(System.Object sender, System.EventArgs e)
        {
            AnimatePanel();
        }

        #endregion
    }
}
