/*
 * Builds a product detail page from a string of the form "kind*value": a "Description" kind shows
 * a web view loading the product page for the id in the second part, and an "Image" kind shows a
 * GestureImage control stretched over the whole page. Any exception during setup, such as input
 * with no '*', is caught and leaves the page content as it was.
 */
using BELVOVEX.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVEX.View.Main.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductDescription : ContentPage
    {
        public ProductDescription(string description)
        {
            try
            {
                InitializeComponent();
                
                // Example: "Image*photo.png" gives ["Image", "photo.png"]; only the first two
                // parts are read, so any further '*' segments are ignored.
                string[] ad = description.Split('*');
                // A first part other than these two leaves the XAML content in place.
                if (ad[0] == "Description")
                {
                    WebView wvDes = new WebView();
                    wvDes.Source = "http://shop.example/ProductDesc.aspx?id=" + ad[1];
                    this.Content = wvDes;
                }
                else if (ad[0] == "Image")
                {
                    RelativeLayout rl = new RelativeLayout();
                    BELVOVEX.Controls.Control.GestureImage xImg = new Controls.Control.GestureImage
                    {
                        Source = ad[1],
                        Aspect = Aspect.AspectFit,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center,
                    };

                    // The image is pinned at the origin and sized to the parent's width and
                    // height, so it covers the layout and re-fits when the layout resizes.
                    rl.Children.Add(xImg,
                        Constraint.Constant(0),
                        Constraint.Constant(0),
                        Constraint.RelativeToParent((parent) => { return parent.Width; }),
                        Constraint.RelativeToParent((parent) => { return parent.Height; }));

                    this.Content = rl;
                }
            }
            catch (Exception e) { }
        }
    }
}
