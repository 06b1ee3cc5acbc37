/*
 * Drives the built launcher as a user would, typing commands and checking what it prints: screens
 * begin with "==", plus alerts, toasts, dialogs, intents and opened web pages. Each Phone has its
 * own files folder and its own copy of the data. A second Run on the same Phone restarts the app
 * with whatever it saved, while a new Phone sharing the Data path sees the stored members but no
 * saved login. Screens splits output at the launcher's "> " echo, so entry n begins with the nth
 * command's text, followed by what it printed.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace BELVOVEX.Tests
{
    /// <summary>What a user does in the app, typed on the phone stand-in as a user would.</summary>
    public class UserTests
    {
        /// <summary>
        /// LogIn is three commands, so after it the next typed command is Screens entry 4.
        /// </summary>
        const string LogIn = "type entryEmail member@example.com\ntype entryPassword secret1\ntap Login\n";

        /// <summary>What the phone printed after each typed command; [0] is the start.</summary>
        static string[] Screens(string output) => output.Split("\n> ");

        /// <summary>
        /// Each part is searched for after the end of the previous match, so the parts must appear
        /// in this order without overlapping. A failure shows the whole output.
        /// </summary>
        static void InOrder(string output, params string[] parts)
        {
            int at = 0;
            foreach (var part in parts)
            {
                int found = output.IndexOf(part, at);
                Assert.True(found >= 0, "missing, in this order: " + part + "\n" + output);
                at = found + part.Length;
            }
        }

        [Fact]
        public void StartOpensLoginPageOrHomeOrGoesOffline()
        {
            var phone = new Phone();
            // Entry 1 is the sign-up page with its pickers' first choices. Going back and logging
            // in is saved, so the next Run on this Phone starts at Home.
            var first = Screens(phone.Run("tap Create New Account\n" + "back\n" + LogIn));
            Assert.StartsWith("== LoginPage", first[0]);
            InOrder(first[1], "Picker entryAge = 18 - 25", "Picker entrygender = Female", "Picker entryLocation = North State");
            Assert.StartsWith("== Home", phone.Run(""));

            phone.Data = Path.Combine(phone.Files, "unreachable.xml");
            var offline = Screens(phone.Run("tap facebook.png"));
            InOrder(offline[0], "toast: Loading in progress.", "== LoginPage");
            InOrder(offline[1], "tap facebook.png\ntoast: Loading in progress.\n== LoginPage");
        }

        [Fact]
        public void LogInChecksEmailThenPasswordThenTheService()
        {
            var output = new Phone().Run("tap Login\ntype entryEmail member@example.com\ntap Login\n"
                + "type entryPassword wrong\ntap Login\ntype entryPassword secret1\ntap Login");
            // The checks come in this order: empty email, empty password, wrong password, then
            // success.
            InOrder(output, "alert: Email is empty", "alert: Password is empty", "alert: Invalid login", "== Home");
        }

        [Fact]
        public void ForgotPasswordAnswersEachKindOfEmail()
        {
            var output = new Phone().Run("tap Forgot Password?\nanswer OK\n"
                + "tap Forgot Password?\nanswer OK fbmember@example.com\n"
                + "tap Forgot Password?\nanswer OK nobody@example.com\n"
                + "tap Forgot Password?\nanswer OK member@example.com\n"
                + "tap Forgot Password?\nanswer Cancel member@example.com");
            InOrder(output, "dialog: Forgot Password | Please enter your email [OK] [Cancel]", "alert: Email is empty",
                "alert: Facebook email", "alert: Incorrect email", "alert: Forgot password | Password was sent to your mailbox.");
            // Five dialog answers give four alerts, because Cancel shows none.
            Assert.Equal(4, Screens(output).Count(s => s.Contains("alert:")));
        }

        [Fact]
        public void SignUpChecksEachFieldThenCreatesTheAccount()
        {
            var phone = new Phone();
            var output = Screens(phone.Run("tap Create New Account\ntap Register\n"
                + "type entryEmail not-an-email\ntap Register\n"
                + "type entryEmail nia@example.com\ntype FirstName Nia\ntap Register\n"
                + "type LastName Lee\ntap Register\n"
                + "type entryPassword pass1\ntype entryConfirmPassword pass2\ntap Register\n"
                + "type entryConfirmPassword pass1\ntype entryEmail member@example.com\ntap Register\n"
                + "type entryEmail nia@example.com\npick entryAge 1\ntap Register\n"
                + "type entryEmail nia@example.com\ntype entryPassword pass1\ntap Login"));
            // The format alert shows at entry 3, right after typing the email. The Register tap at
            // 4 already gets the next check.
            Assert.Contains("alert: Email is empty", output[2]);
            Assert.Contains("alert: Invalid email format", output[3]);
            Assert.Contains("alert: First name is empty", output[4]);
            Assert.Contains("alert: Last name is empty", output[7]);
            Assert.Contains("alert: Password is empty", output[9]);
            Assert.Contains("alert: Password and confirm password do not match", output[12]);
            Assert.Contains("alert: Email existed", output[15]);
            InOrder(output[18], "alert: Signup successfully", "== LoginPage");
            Assert.StartsWith("tap Login\n== Home", output[21]);
            // A fresh Phone on the same data file has no saved login but finds Nia, so the sign-up
            // was written to the file.
            var again = new Phone { Data = phone.Data };
            InOrder(again.Run("type entryEmail nia@example.com\ntype entryPassword pass1\ntap Login\nwait 2\nmenu"),
                "== Home", "http://shop.example/images/Products/sunrise-bread.jpg", "Nia Lee");
        }

        [Fact]
        public void FacebookLogInCreatesAFacebookMemberOrUsesTheOneRegistered()
        {
            int port = FreePort();
            var facebook = Phone.Start("Facebook.dll", port + " new.fb@example.com Fiona Book female");
            var known = Phone.Start("Facebook.dll", (port + 1) + " fbmember@example.com Other Name male");
            try
            {
                var phone = new Phone { FacebookUrl = "http://127.0.0.1:" + port };
                // An unknown Facebook email creates a member from the profile (Fiona Book). The
                // second Run starts at Home, and after logout Forgot Password answers "Facebook
                // email", so the member was stored with the flag.
                InOrder(phone.Run("tap facebook.png\nmenu"), "web: http://127.0.0.1:" + port + "/oauth/authorize", "== Home", "Fiona Book");
                InOrder(phone.Run("menu\ntap Logout\nanswer OK\ntap Forgot Password?\nanswer OK new.fb@example.com"),
                    "== Home", "Fiona Book", "alert: Facebook email");
                var registered = new Phone { FacebookUrl = "http://127.0.0.1:" + (port + 1) };
                // fbmember is already registered, so the menu shows the stored name Sam Fox, not
                // the profile's Other Name.
                InOrder(registered.Run("tap facebook.png\nmenu"), "== Home", "Sam Fox");

                registered.Data = Path.Combine(registered.Files, "unreachable.xml");
                Assert.Contains("tap facebook.png\ntoast: Loading in progress.\n== LoginPage", registered.Run("tap facebook.png"));
            }
            finally
            {
                facebook.Kill();
                known.Kill();
            }
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void HomeLoadsPagesAndRefreshes()
        {
            var output = Screens(new Phone().Run(LogIn + "wait 1\nwait 1\nscroll\nscroll\nrefresh"));
            Assert.DoesNotContain("row 1:", output[3] + output[4]);
            // Products load on the second wait. The description is cut to the converter's length
            // with "...".
            Assert.Contains("row 1: (image http://shop.example/images/Products/sunrise-bread.jpg) | Fresh sourdough every morning: buy two loaves and get a thir...", output[5]);
            InOrder(output[5], "row 5:");
            // A page holds five products. The first scroll adds rows up to 8, and the next scroll
            // finds none and shows the toast.
            Assert.DoesNotContain("row 6:", output[5]);
            InOrder(output[6], "row 8:");
            InOrder(output[7], "toast: Product has loaded finished", "row 8:");
            // Refresh goes back to the first page of five.
            Assert.DoesNotContain("row 6:", output[8]);
        }

        [Fact]
        public void FilterPanelPicksCategoryAndLocation()
        {
            var output = Screens(new Phone().Run(LogIn + "wait 2\ntap filter.png\npick CategoryPicker 2\ntap filter.png\npick StateCategoryPicker 1\nscroll"));
            Assert.DoesNotContain("Picker CategoryPicker", output[4]);
            // Tapping the filter icon opens the panel with the "all" choices and swaps the toolbar
            // icon to cancel.
            InOrder(output[5], "Picker CategoryPicker = All Categories", "Picker StateCategoryPicker = All State", "[toolbar cancel.png]");
            // Category 2 gives three rows, matching products 2, 5 and 8. Picking closes the panel.
            InOrder(output[6], "row 1: (image http://shop.example/images/Products/threadline-shirts.jpg)", "stride-shoes.jpg", "row 3: (image http://shop.example/images/Products/northwear-coats.jpg)", "[toolbar filter.png]");
            Assert.DoesNotContain("row 4:", output[6]);
            Assert.DoesNotContain("Picker CategoryPicker", output[6]);
            // State 1 narrows the list to two rows, matching products 5 and 8.
            InOrder(output[8], "row 1: (image http://shop.example/images/Products/stride-shoes.jpg)", "row 2: (image http://shop.example/images/Products/northwear-coats.jpg)");
            Assert.DoesNotContain("row 3:", output[8]);
            Assert.Contains("toast: Product has loaded finished", output[9]);
        }

        [Fact]
        public void ProductOpensItsImageAndDescription()
        {
            var output = Screens(new Phone().Run(LogIn + "wait 2\ntap http://shop.example/images/Products/sunrise-bread.jpg\nback\ntap Linen shirts at half price."));
            Assert.Contains("\n(image http://shop.example/images/Products/sunrise-bread.jpg)", output[5]);
            Assert.DoesNotContain("row 1:", output[5]);
            Assert.Contains("row 1:", output[6]);
            // Tapping a description opens that product's page on the web.
            Assert.Contains("web: http://shop.example/ProductDesc.aspx?id=2", output[7]);
        }

        [Fact]
        public void ProductActionsHandOnTheirIntentsAndSkipEmptyFields()
        {
            // The scroll loads rows 6 to 8. Row 1's four actions give intents, while row 6's taps
            // give none, so four intents are printed in all.
            var output = new Phone().Run(LogIn + "wait 2\nscroll\ntap phone.png 1\ntap map.png 1\ntap website.png 1\ntap share.png 1\n"
                + "tap phone.png 6\ntap map.png 6\ntap website.png 6");
            InOrder(output, "intent: android.intent.action.VIEW tel:555-0111",
                "intent: android.intent.action.VIEW geo:0,0?q=1+Example+Street+%2C+North+Town+%2C+North+State+%2C+Exampleland",
                "intent: android.intent.action.VIEW http://bakery.shop.example",
                "intent: android.intent.action.SEND Please download", "referrer=1", "route.aspx?ads_id=101", "by Tan Mia");
            Assert.Equal(4, Screens(output).Count(s => s.Contains("intent:")));
        }

        [Fact]
        public void SideMenuShowsTheMemberAndOpensEachEntry()
        {
            var output = Screens(new Phone().Run(LogIn + "menu\ntap News\nback\nmenu\ntap pedit.png\nback\n"
                + "wait 2\ntap http://shop.example/images/Products/sunrise-bread.jpg\nback\nmenu\nback\n"
                + "menu\ntap News\nmenu\nback\nmenu\ntap Home"));
            // Entry 4 is the side menu, with the member's photo, name and email, its rows and the
            // app version.
            InOrder(output[4], "== ES", "(image http://shop.example/images/Members/mia.png)", "Mia Tan", "member@example.com",
                "row 1: (image home.png) | Home", "row 2: (image news.png) | News", "row 4: (image logout.png) | Logout", "Version:", "17.7.28");
            InOrder(output[5], "web: http://promo.example/news.aspx", "== News");
            Assert.StartsWith("back\n== Home", output[6]);
            InOrder(output[8], "web: http://members.example/BELVOVEX-View-Contact-MemberProfile.aspx?id=1", "== User Profile");
            Assert.StartsWith("back\n== Home", output[9]);
            Assert.DoesNotContain("row 1:", output[11]);
            Assert.Contains("row 1:", output[12]);
            Assert.StartsWith("menu\n== ES", output[13]);
            Assert.StartsWith("back\n== Home", output[14]);
            // Back from the menu returns to whichever page lay under it, here News.
            Assert.StartsWith("back\n== News", output[18]);
            Assert.StartsWith("tap Home\n== Home", output[20]);
        }

        [Fact]
        public void LogoutAsksFirstThenForgetsTheLogin()
        {
            var phone = new Phone();
            var output = Screens(phone.Run(LogIn + "menu\ntap Logout\nanswer cancel\nmenu\ntap Logout\nanswer OK"));
            // Logout first asks for confirmation. Cancel keeps Home, and OK goes to LoginPage.
            Assert.Contains("alert: Logout | Are you sure to logout? [OK] [cancel]", output[5]);
            Assert.StartsWith("answer cancel\n== Home", output[6]);
            Assert.StartsWith("answer OK\n== LoginPage", output[9]);
            // The next start shows LoginPage, so the saved login was dropped.
            Assert.StartsWith("== LoginPage", phone.Run(""));
        }

        [Fact]
        public void NewsShowsANotificationThatOpensTheProductImage()
        {
            var phone = new Phone();
            var output = Screens(phone.Run(LogIn + "wait 1\nnotification\nwait 2"));
            Assert.Contains("notification: ES Advertisement News | Volt Gadgets", output[4]);
            Assert.Contains("\n(image http://shop.example/images/Products/volt-headphones.jpg)", output[6]);
            // The news is recorded in the phone's Notification.txt as "1". A later run that waits
            // 61 shows no notification.
            Assert.Equal("1", File.ReadAllText(Path.Combine(phone.Files, "Notification.txt")).Trim());
            Assert.DoesNotContain("notification:", phone.Run("wait 61"));
        }

        [Fact]
        public void PromotionLinkOpensTheProductImage()
        {
            var phone = new Phone();
            phone.Run(LogIn);
            // The first Run saved the login. The link becomes the started activity's Intent.Data,
            // and ads_id 105 opens the stride-shoes image.
            var output = phone.Run("wait 2", "http://promo.example/advertisement/route.aspx?ads_id=105");
            Assert.Contains("\n(image http://shop.example/images/Products/stride-shoes.jpg)", output);
        }
    }
}
