/*
 * Shared UI helpers: text lookups for alert dialogs and status messages, string checks, address
 * joining, link fixing, share text and splash-image URLs. Each key is matched case-sensitively
 * against fixed strings, and an unknown key gives empty text.
 */
using System;
using Xamarin.Forms;
using BELVOVEX.View.Login;

namespace BELVOVEX.Common
{
    public static class Utils
    {
        /// <summary>
        /// These are mutable static fields, not constants, so any code can change the
        /// forgot-password dialog text for the whole app.
        /// </summary>
        public static string TitleShowForgotPassword = "Forgot Password";
        public static string MessageShowForgotPassword = "Please enter your email";

        /// <summary>
        /// Looks up the title and message for a key and shows a one-button alert. An unknown key
        /// still shows an alert, with an empty title and message.
        /// </summary>
        public static void ShowOKMessage(string type)
        {
            string title = "";
            string message = "";    
            if(type == "EmptyEmail")
            {
                title = "Email is empty";
                message = "Please enter your email.";
            }
            else if(type == "EmptyPassword")
            {
                title = "Password is empty";
                message = "Please enter your password.";
            }
            else if (type == "EmptyFirstName")
            {
                title = "First name is empty";
                message = "Please enter your first name.";
            }
            else if (type == "EmptyLastName")
            {
                title = "Last name is empty";
                message = "Please enter your last name.";
            }
            else if (type == "EmptyAge")
            {
                title = "Age is empty";
                message = "Please enter your age.";
            }
            else if (type == "EmptyGender")
            {
                title = "Gender is empty";
                message = "Please enter your gender.";
            }
            else if (type == "EmptyLocation")
            {
                title = "Location is empty";
                message = "Please enter your location.";
            }
            else if (type == "FacebookUser")
            {
                title = "Facebook email";
                message = "Please login with facebook.";
            }
            else if (type == "PasswordNotMatch")
            {
                title = "Password and confirm password do not match";
                message = "Please re-enter password and confirm password.";
            }
            else if (type == "ValidForgotPassword")
            {
                title = "Forgot password";
                message = "Password was sent to your mailbox.";
            }
            else if (type == "InvalidForgotPassword")
            {
                title = "Incorrect email";
                message = "This email is not registered.";
            }
            else if(type == "InvalidLogin")
            {
                title = "Invalid login";
                message = "Incorrect email or password.";
            }
            else if(type == "InvalidEmailFormat")
            {
                title = "Invalid email format";
                message = "Email Address is in an invalid format.\nExample : john.smith@example.com";
            }
            else if (type == "EmailExist")
            {
                title = "Email existed";
                message = "Email had been used.";
            }
            else if (type == "ValidSignUp")
            {
                title = "Signup successfully";
                message = "You can login now.";
            }
            else if (type == "ValidSaveChange")
            {
                title = "Save change successfully";
                message = "User profile is updated.";
            }
            else if (type == "FailSaveChange")
            {
                title = "Save change unsuccessfully";
                message = "Error.";
            }
            else if (type == "EmptyOldPassword")
            {
                title = "Old password is empty";
                message = "Please enter your old password.";
            }
            else if (type == "WrongOldPassword")
            {
                title = "Wrong old password";
                message = "The old password is wrong.";
            }
            else if (type == "EmptyNewPassword")
            {
                title = "New password is empty";
                message = "Please enter your new password.";
            }
            else if (type == "SameOldNewPassword")
            {
                title = "Invalid new password";
                message = "New Password can’t be same as Old password.";
            }
            else if (type == "NotSameNewPassword")
            {
                title = "new Password and confirm new password do not match";
                message = "Please re-enter new password and confirm new password.";
            }
            else if (type == "ValidChangePassword")
            {
                title = "Successful change password";
                message = "Password has been changed.\nPlease login again.";
            }
            // The Task from DisplayAlert is not awaited, so this method returns before the user
            // taps OK.
            Xamarin.Forms.Application.Current.MainPage.DisplayAlert(title, message, "OK");
        }

        /// <summary>
        /// Only "NoInternet" and "NoProduct" give text; every other listed key and any unknown key
        /// returns "".
        /// </summary>
        public static string GetMessage(string type)
        {
            string result = "";
            if(type == "NoInternet")
            {
                result = "Loading in progress.";
            }
            else if (type == "NoProduct")
            {
                result = "Product has loaded finished";
            }
            else if (type == "NoMobile")
            {
                result = "";
            }
            else if (type == "NoAddress")
            {
                result = "";    
            }
            else if (type == "NoWebsite")
            {
                result = "";
            }
            else if (type == "NoShare")
            {
                result = "";
            }
            return result;
        }

        public static bool IsEmptyOrNull(string toCheck)
        {
            // Behaves like string.IsNullOrEmpty, so a whitespace-only string counts as not empty.
            if(toCheck == "" || toCheck == null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds two blocks. The first is a store link whose referrer is the current user's ID.
        /// The second is a promotion link with productID appended to the query, signed with the
        /// last name and then the first name. App.CurrentUser must be set, or reading its fields
        /// throws NullReferenceException.
        /// </summary>
        public static string GetShareContent(string productID)
        {
            var uri = new Uri("http://promo.example/advertisement/route.aspx?ads_id=" + productID);
            string promotion = "If you already have BELVOVEX Mobile Apps, check out the latest promotions - \n" + uri.AbsoluteUri
                + "\nby " + App.CurrentUser.LAST_NAME + " " + App.CurrentUser.FIRST_NAME;

            return "Please download BELVOVEX Mobile Apps for more details by clicking this link\nhttps://play.google.com/store/apps/details?id=example.app&referrer=" + App.CurrentUser.USER_ID.ToString() + "\n\n"
                + promotion;
        }

        /// <summary>
        /// Joins the non-empty parts with " , ", skipping null and "" entries, and puts separators
        /// only between kept parts. For example, ("12 Main St", "", null, "Springfield") gives "12
        /// Main St , Springfield".
        /// </summary>
        public static string GetAddress(params string[] content)
        {
            string result = "";
            foreach(string toCombine in content)
            {
                if (!Utils.IsEmptyOrNull(toCombine))
                {
                    if (!Utils.IsEmptyOrNull(result))
                    {
                        result += " , ";
                    }
                    result += toCombine;
                }
            }
            return result;
        }

        public static string CheckWebsiteFormat(string website)
        {
            string result = website;
            if(!website.Contains("http"))
            {
                result = "http://" + website;
            }
            return result;
        }

        /// <summary>
        /// Only "small", "medium" and "large" map to an image URL; any other size returns "".
        /// </summary>
        public static string GetSplashScreen(string size)
        {
            string result = "";
            if(size == "small")
            {
                result = "http://promo.example/images/app-logo.gif";
            }
            else if (size == "medium")
            {
                result = "http://promo.example/images/app-logo-307.gif";
            }
            else if (size == "large")
            {
                result = "http://promo.example/images/app-logo-450.gif";
            }
            return result;
        }
    }
}
