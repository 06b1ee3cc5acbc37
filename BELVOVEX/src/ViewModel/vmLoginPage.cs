using System.Windows.Input;
using Xamarin.Forms;
using BELVOVEX.Common;

namespace BELVOVEX.ViewModel
{
    /// <summary>
    /// Login with email and password. Each press shows at most one message: empty email, empty
    /// password, or a refused login.
    /// </summary>
    public class vmLoginPage
    {
        public string Email { get; set; }
        public string Password { get; set; }

        public ICommand LoginCommand { get; private set; }

        public vmLoginPage()
        {
            LoginCommand = new Command(Login);
        }

        void Login()
        {
            if (Utils.IsEmptyOrNull(Email))
            {
                Utils.ShowOKMessage("EmptyEmail");
            }
            else if (Utils.IsEmptyOrNull(Password))
            {
                Utils.ShowOKMessage("EmptyPassword");
            }
            else if (App.webService.RequestLoginServiceAsync(Email, Password))
            {
                AllServices.Login(Email);
            }
            else
            {
                Utils.ShowOKMessage("InvalidLogin");
            }
        }
    }
}
