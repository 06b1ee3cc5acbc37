using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using BELVOVEX.Common;
using BELVOVEX.Model;
using BELVOVEX.View.Main.Detail;

namespace BELVOVEX.ViewModel
{
    /// <summary>
    /// The Home product list: the first page on creation, the next page when the last row
    /// appears, a reload from the start on pull to refresh or a new category or state.
    /// </summary>
    public class vmHome : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<ProductData> CollectionProducts { get; private set; }

        private bool isLoading;
        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                isLoading = value;
                OnPropertyChanged("IsLoading");
            }
        }

        private string selectedCategory;
        /// <summary>
        /// The category name picked on Home; setting it reloads from the start.
        /// </summary>
        public string SelectedCategory
        {
            get { return selectedCategory; }
            set
            {
                selectedCategory = value;
                LoadFirstPage();
            }
        }

        private string selectedStateCategory;
        /// <summary>
        /// The state name picked on Home; setting it reloads from the start.
        /// </summary>
        public string SelectedStateCategory
        {
            get { return selectedStateCategory; }
            set
            {
                selectedStateCategory = value;
                LoadFirstPage();
            }
        }

        public ICommand RefreshCommand { get; private set; }

        /// <summary>
        /// Its parameter is the ProductData of the row that appeared.
        /// </summary>
        public ICommand LoadMoreCommand { get; private set; }

        public vmHome(Home home)
        {
            CollectionProducts = new ObservableCollection<ProductData>();
            RefreshCommand = new Command(Refresh);
            LoadMoreCommand = new Command(LoadMore);

            // The pickers already show their first names; the fields are set directly so that
            // no reload runs here.
            selectedCategory = App.ProductCategories[0].NAME;
            selectedStateCategory = App.ProductStateCategories[0].NAME;

            LoadFirstPage();
        }

        void Refresh()
        {
            // The list's IsRefreshing follows IsLoading one way, so it must see false again to
            // stop refreshing.
            IsLoading = true;
            LoadFirstPage();
            IsLoading = false;
        }

        void LoadFirstPage()
        {
            if (AllServices.CheckIsNetworkAvailable())
            {
                GetProduct(0);
                CollectionProducts.Clear();
                foreach (ProductData product in App.Products)
                {
                    CollectionProducts.Add(product);
                }
            }
            else
            {
                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
            }
        }

        void LoadMore(object item)
        {
            // Only the last row appearing loads the next page.
            ProductData lastProduct = CollectionProducts.Last();
            if ((ProductData)item != lastProduct)
            {
                return;
            }

            if (AllServices.CheckIsNetworkAvailable())
            {
                GetProduct(lastProduct.ProductID);
                if (App.Products.Count == 0)
                {
                    App.controlService.CallToastMessage(Utils.GetMessage("NoProduct"), "long");
                }
                else
                {
                    foreach (ProductData product in App.Products)
                    {
                        CollectionProducts.Add(product);
                    }
                }
            }
            else
            {
                App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
            }
        }

        /// <summary>
        /// Fills App.Products with the page after lastID, filtered by the picked category and
        /// state. "All Categories" (ID 0) and "All State" (ID -1) mean all; with both, the
        /// unfiltered request is used.
        /// </summary>
        void GetProduct(int lastID)
        {
            int categoryID = App.ProductCategories.First(o => o.NAME == SelectedCategory).ID;
            int stateID = App.ProductStateCategories.First(o => o.NAME == SelectedStateCategory).ID;
            bool filter = categoryID != 0 || stateID != -1;
            App.webService.GetProduct(lastID, categoryID, stateID, filter);
        }

        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
