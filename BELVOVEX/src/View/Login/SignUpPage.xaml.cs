/*
 * Sign-up page code-behind: fills the age, gender and location pickers with each App category's
 * NAME, preselects the first, and runs email validation when the email field loses focus.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVEX.View.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpPage : ContentPage
    {
        public SignUpPage()
        {
            InitializeComponent();
            entryAge.ItemsSource = App.AgeCategories.Select(o => o.NAME).ToList<string>();
            // Index 0 replaces the picker's default of -1, so a value shows before the user picks.
            entryAge.SelectedIndex = 0;


            entrygender.ItemsSource = App.GenderCategories.Select(o => o.NAME).ToList<string>();
            entrygender.SelectedIndex = 0;

            entryLocation.ItemsSource = App.LocationCategories.Select(o => o.NAME).ToList<string>();
            entryLocation.SelectedIndex = 0;
        }
        public void Email_Unfocused(object sender, EventArgs e)
        {
            vmsp.isValidEmail(); 
        }
    }
}
