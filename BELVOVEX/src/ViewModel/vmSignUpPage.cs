/*
 * SignUp walks a fixed chain: the required fields (every string property but ConfirmPassword) in
 * declaration order, then the email pattern, then the password match, then a membership lookup
 * through App.webService, and only then AllServices.SignUp. Age and Location are turned from names
 * into IDs through App.AgeCategories and App.LocationCategories just before signing up.
 * isValidEmail is public and shows its own message when the format fails.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Xamarin.Forms;
using BELVOVEX.Common;

namespace BELVOVEX.ViewModel
{
    /// <summary>
    /// Creates a new account. Age, Gender and Location hold the names picked on the page. Each
    /// press shows the message of the first rule that fails, or signs up and says so.
    /// </summary>
    public class vmSignUpPage
    {
        const string EmailPattern = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public string Age { get; set; }
        public string Gender { get; set; }
        public string Location { get; set; }

        public ICommand SignUpCommand { get; private set; }

        public vmSignUpPage()
        {
            SignUpCommand = new Command(SignUp);
        }

        /// <summary>
        /// Shows "InvalidEmailFormat" and returns false when Email is not an address. An empty
        /// Email passes here; the sign-up checks it first.
        /// </summary>
        public bool isValidEmail()
        {
            if (Utils.IsEmptyOrNull(Email) || Regex.IsMatch(Email, EmailPattern))
            {
                return true;
            }
            Utils.ShowOKMessage("InvalidEmailFormat");
            return false;
        }

        void SignUp()
        {
            if (Utils.IsEmptyOrNull(Email))
            {
                Utils.ShowOKMessage("EmptyEmail");
            }
            else if (Utils.IsEmptyOrNull(FirstName))
            {
                Utils.ShowOKMessage("EmptyFirstName");
            }
            else if (Utils.IsEmptyOrNull(LastName))
            {
                Utils.ShowOKMessage("EmptyLastName");
            }
            else if (Utils.IsEmptyOrNull(Password))
            {
                Utils.ShowOKMessage("EmptyPassword");
            }
            else if (Utils.IsEmptyOrNull(Age))
            {
                Utils.ShowOKMessage("EmptyAge");
            }
            else if (Utils.IsEmptyOrNull(Gender))
            {
                Utils.ShowOKMessage("EmptyGender");
            }
            else if (Utils.IsEmptyOrNull(Location))
            {
                Utils.ShowOKMessage("EmptyLocation");
            }
            else if (isValidEmail())
            {
                // ConfirmPassword has no empty check of its own. With Password "abc" and
                // ConfirmPassword null, the ordinal != test is true, so PasswordNotMatch is shown.
                // Only a form that passes every local check reaches the service lookup.
                if (Password != ConfirmPassword)
                {
                    Utils.ShowOKMessage("PasswordNotMatch");
                }
                else if (App.webService.RequestCheckIsMemberExists(Email))
                {
                    Utils.ShowOKMessage("EmailExist");
                }
                else
                {
                    // Names map back to IDs by exact NAME match, and the first of any duplicate
                    // names wins. First throws InvalidOperationException when no entry has that
                    // name.
                    int ageID = App.AgeCategories.First(o => o.NAME == Age).ID;
                    int locationID = App.LocationCategories.First(o => o.NAME == Location).ID;
                    AllServices.SignUp(Email, Password, FirstName, LastName, ageID, Gender, locationID);
                    // This message follows AllServices.SignUp whatever that call returns.
                    Utils.ShowOKMessage("ValidSignUp");
                }
            }
        }
    }
}
