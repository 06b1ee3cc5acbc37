/*
 * Shows the given link in a web view that replaces the XAML content as the whole page.
 */
using BELVOVEX.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVEX.View.Main.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        IDetailService ids;
        public WebViewPage(string webLink, string pageName, IDetailService ids)
        {
            InitializeComponent();
            this.ids = ids;

            var webView = new WebView();
            // The string converts implicitly to a URL web view source.
            webView.Source = webLink;
            this.Content = webView;
        }
    }
}
