using System;
using System.IO;
using System.Linq;
using BELVOVEX.Controls.Control;
using BELVOVEX.Droid.Services;
using ES.Converters;
using Xamarin.Forms;
using Xunit;

namespace BELVOVEX.Tests
{
    public class RuleTests
    {
        public RuleTests()
        {
            Environment.SetEnvironmentVariable("WSACCT_DATA", Phone.CopyOfShippedData(Directory.CreateTempSubdirectory("belvovex-").FullName));
        }

        /// <summary>
        /// GetProduct returns nothing here; the page is read back from App.Products, so this read
        /// must follow the call. For example, lastID 5 with no filter keeps IDs above 5, at most
        /// five of them, giving 6, 7, 8.
        /// </summary>
        static int[] Page(WebService ws, int lastID, int category, int state, bool filter)
        {
            ws.GetProduct(lastID, category, state, filter);
            return App.Products.Select(p => p.ProductID).ToArray();
        }

        [Fact]
        public void ProductsArePagedByFiveAndFilteredByCategoryAndState()
        {
            var ws = new WebService();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Page(ws, 0, 0, -1, false));
            Assert.Equal(new[] { 6, 7, 8 }, Page(ws, 5, 0, -1, false));
            Assert.Empty(Page(ws, 8, 0, -1, false));
            // With the filter on, category 2 keeps products 2, 5 and 8 at any state (-1). Adding
            // state 1 narrows that to 5 and 8.
            Assert.Equal(new[] { 2, 5, 8 }, Page(ws, 0, 2, -1, true));
            Assert.Equal(new[] { 5, 8 }, Page(ws, 0, 2, 1, true));
            var categories = ws.GetCategory("ProductCategory");
            // The first entry is the "all" choice: ID 0 for categories and -1 for states, the same
            // values the product query treats as all.
            Assert.Equal((0, "All Categories"), (categories[0].ID, categories[0].NAME));
            var states = ws.GetCategory("ProductStateCategory");
            Assert.Equal((-1, "All State"), (states[0].ID, states[0].NAME));
        }

        [Fact]
        public void ATakenEmailCannotBeUsedAgain()
        {
            var ws = new WebService();
            Assert.False(ws.CreateNewUserAsync("member@example.com", "pw1234", "A", "B", false, 1, "Male", 1));
            Assert.True(ws.CreateNewUserAsync("new@example.com", "pw1234", "A", "B", false, 1, "Male", 1));
            Assert.True(ws.RequestCheckIsMemberExists("new@example.com"));
        }

        [Fact]
        public void AFacebookMemberIsFlagged()
        {
            var ws = new WebService();
            Assert.True(ws.RequestCheckIsFbUser("fbmember@example.com"));
            Assert.False(ws.RequestCheckIsFbUser("member@example.com"));
            // A Facebook sign-up succeeds with an empty password.
            Assert.True(ws.CreateNewUserAsync("newfb@example.com", "", "C", "D", true, 1, "Female", 1));
            Assert.True(ws.RequestCheckIsFbUser("newfb@example.com"));
            // Cleared first, so the assertion shows that this call set CurrentUser rather than an
            // earlier test.
            App.CurrentUser = null;
            ws.RequestGetMemberAsync("newfb@example.com");
            Assert.True(App.CurrentUser.IsFbUser);
        }

        [Fact]
        public void ConvertersShortenLongTextAndGiveTheShownItem()
        {
            var shorten = new SubstringConverter();
            var longText = new string('x', SubstringConverter.MaxLength + 10);
            // Text longer than MaxLength keeps its first MaxLength characters plus "...". Text at
            // or under the limit comes back unchanged.
            Assert.Equal(new string('x', SubstringConverter.MaxLength) + "...", shorten.Convert(longText, typeof(string), null, null));
            Assert.Equal("short", shorten.Convert("short", typeof(string), null, null));
            var item = new object();
            Assert.Same(item, new ItemVisibilityEventArgsItemConverter().Convert(new ItemVisibilityEventArgs(item, 0), typeof(object), null, null));
        }

        [Fact]
        public void PinchPanAndDoubleTapZoom()
        {
            PhoneStandIn.Phone.Out = TextWriter.Null;
            Forms.Init(Android.App.Application.Context, null);
            var content = new BoxView();
            var zoom = new PinchToZoomContainer { Content = content };
            // Both are laid out 300 by 300, so the fingers at (0.5, 0.5) sit at the point (150,
            // 150).
            zoom.Layout(new Rectangle(0, 0, 300, 300));
            content.Layout(new Rectangle(0, 0, 300, 300));
            var recognizers = zoom.GestureRecognizers;

            var pinch = (IPinchGestureController)recognizers.OfType<PinchGestureRecognizer>().Single();
            pinch.SendPinchStarted(zoom, new Point(0.5, 0.5));
            pinch.SendPinch(zoom, 1.5, new Point(0.5, 0.5));
            pinch.SendPinchEnded(zoom);
            Assert.True(content.Scale > 1);

            var pan = (IPanGestureController)recognizers.OfType<PanGestureRecognizer>().Single();
            var anchor = (zoom.AnchorX, zoom.AnchorY);
            pan.SendPanStarted(zoom, 1);
            pan.SendPan(zoom, -60, -30, 1);
            pan.SendPanCompleted(zoom, 1);
            Assert.NotEqual(anchor, (zoom.AnchorX, zoom.AnchorY));

            // A pinch after the pan starts from the content's translation: the point under the fingers stays put.
            pinch.SendPinchStarted(zoom, new Point(0.5, 0.5));
            pinch.SendPinch(zoom, 1.2, new Point(0.5, 0.5));
            pinch.SendPinchEnded(zoom);
            // Content point 150, mapped through the new translation and scale, lands back at 150
            // on screen.
            Assert.Equal(150, (150 - content.TranslationX) / content.Scale, 6);

            var tap = recognizers.OfType<TapGestureRecognizer>().Single();
            tap.SendTapped(zoom);
            PhoneStandIn.Phone.Command("wait 0");
            Assert.Equal(4, zoom.Scale);
            tap.SendTapped(zoom);
            PhoneStandIn.Phone.Command("wait 0");
            Assert.Equal(1, zoom.Scale);
        }

        [Fact]
        public void ALocationFixIsKept()
        {
            PhoneStandIn.Phone.Out = TextWriter.Null;
            // Gives the start an empty files folder, so nothing saved by another run affects it.
            Environment.SetEnvironmentVariable("ANDROID_FILES", Directory.CreateTempSubdirectory("belvovex-").FullName);
            PhoneStandIn.Phone.Start(typeof(BELVOVEX.Droid.MainActivity).Assembly, null);
            PhoneStandIn.Phone.Command("gps 3.15 101.7");
            Assert.Equal((3.15, 101.7), (App.latitude, App.longitude));
        }

        [Fact]
        public void AMessageNotificationIsShown()
        {
            var shown = new StringWriter();
            PhoneStandIn.Phone.Out = shown;
            Environment.SetEnvironmentVariable("ANDROID_FILES", Directory.CreateTempSubdirectory("belvovex-").FullName);
            // The notification goes to Phone.Out as "notification: title | text", here with the
            // title "ES news".
            PhoneStandIn.Phone.Start(typeof(BELVOVEX.Droid.MainActivity).Assembly, null);
            ((ControlService)App.controlService).CallNotification("Doors open at nine");
            Assert.Contains("notification: ES news | Doors open at nine", shown.ToString());
        }
    }
}
