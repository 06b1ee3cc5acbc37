/*
 * Serves as the code-behind of the login screen. The constructor attaches tap handlers to two
 * labels. The forgot-password path collects an email in a popup and runs web service checks once
 * it closes. Image taps are routed by their string parameter either to a Facebook login web view
 * or straight to the main page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BELVOVEX.Controls.Control;
using BELVOVEX.Controls.Events;
using BELVOVEX.Services;
using BELVOVEX.View.Main;
using BELVOVEX.Common;

namespace BELVOVEX.View.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            // This must run first, because it creates lblForgotPassword and lblCreateNewAccount,
            // which receive the tap recognizers below.
            InitializeComponent();

            var forgotPasswordTap = new TapGestureRecognizer();
            forgotPasswordTap.Tapped += (s, e) => showForgotPassword();
            lblForgotPassword.GestureRecognizers.Add(forgotPasswordTap);

            var createNewAccountTap = new TapGestureRecognizer();
            // Pushes onto the navigation stack of the application's current main page, not through
            // this page's own Navigation property.
            createNewAccountTap.Tapped += (s, e) => App.Current.MainPage.Navigation.PushAsync(new SignUpPage());
            lblCreateNewAccount.GestureRecognizers.Add(createNewAccountTap);
        }

        void showForgotPassword()
        {
            EntryPopup entryPopup = new EntryPopup(Utils.TitleShowForgotPassword,
                                                   Utils.MessageShowForgotPassword);

            // Only a button reported as exactly "OK" does anything; closing with any other button
            // shows no message.
            entryPopup.PopupClosed += (o, closedArgs) =>
            {
                if (closedArgs.Button == "OK")
                {
                    if (!Utils.IsEmptyOrNull(closedArgs.Text))
                    {
                        // The checks run in order: empty email, then whether the email belongs to
                        // a Facebook user, then the password request. Each outcome shows exactly
                        // one message key.
                        if (!App.webService.RequestCheckIsFbUser(closedArgs.Text))
                        {
                            if (App.webService.RequestNewPasswordAsync(closedArgs.Text))
                            {
                                Utils.ShowOKMessage("ValidForgotPassword");
                            }
                            else
                            {
                                Utils.ShowOKMessage("InvalidForgotPassword");
                            }
                        }
                        else
                        {
                            Utils.ShowOKMessage("FacebookUser");
                        }
                    }
                    else
                    {
                        Utils.ShowOKMessage("EmptyEmail");
                    }
                }
            };
            
            entryPopup.Show(); 
        }

        void OnImageTapped(object sender, System.EventArgs e)
        {

            if (((TappedEventArgs)e).Parameter.ToString() == "Facebook")
            {
                if (App.IsNetworkAvailable)
                {
                    // The Facebook web view is wrapped in a new page and pushed, so this login
                    // page stays beneath it on the stack.
                    var entryPage = new ContentPage
                    {
                        Content = new FacebookService().LoginWebView(),
                        Title = "Login with Facebook"
                    };

                    Navigation.PushAsync(entryPage);
                }
                else
                {
                    App.controlService.CallToastMessage(Utils.GetMessage("NoInternet"), "long");
                }
            }
            if (((TappedEventArgs)e).Parameter.ToString() == "Google")
            {
                // Replaces the whole main page instead of pushing it, dropping this page's stack,
                // and does so without the network check that Facebook uses.
                App.Current.MainPage = new MainPage("Home");
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false lets the platform's default back handling proceed.
            return false;
        }
    }
}
