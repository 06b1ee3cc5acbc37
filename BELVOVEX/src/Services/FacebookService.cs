using System;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using BELVOVEX.Common;

namespace BELVOVEX.Services
{
    /// <summary>
    /// Facebook sign-in: a WebView shows Facebook's OAuth dialog (user-agent flow); the token
    /// brought back on the redirect reads the person's profile, who is then logged in.
    /// </summary>
    public class FacebookService
    {
        const string AppID = "YOUR_APP_ID";
        const string RedirectUri = "https://www.facebook.com/connect/login_success.html";

        // The one setting for Facebook's address: the OAuth dialog and the profile call both
        // live under it.
        static readonly string FacebookUrl =
            (Environment.GetEnvironmentVariable("FACEBOOK_URL") ?? "https://graph.facebook.com").TrimEnd('/');

        static readonly HttpClient httpClient = new HttpClient();

        public WebView LoginWebView()
        {
            var webView = new WebView
            {
                Source = FacebookUrl + "/oauth/authorize?type=user_agent&response_type=token&client_id=" + AppID
                    + "&redirect_uri=" + Uri.EscapeDataString(RedirectUri) + "&scope=email"
            };
            webView.Navigating += WebView_Navigating;
            return webView;
        }

        async void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            string accessToken = GetAccessToken(e.Url);
            if (accessToken == null)
            {
                return;
            }

            // The token is all that is needed; Facebook's success page is not loaded.
            e.Cancel = true;

            string json = await httpClient.GetStringAsync(FacebookUrl
                + "/me?fields=email,first_name,last_name,gender&access_token=" + Uri.EscapeDataString(accessToken));
            JObject profile = JObject.Parse(json);

            // A Facebook member starts with the sign-up page's defaults: the first age group and
            // the first location.
            AllServices.LoginWithFacebook((string)profile["email"], (string)profile["first_name"],
                (string)profile["last_name"], App.AgeCategories[0].ID, (string)profile["gender"],
                App.LocationCategories[0].ID);
        }

        /// <summary>
        /// The access token in the fragment of the redirect to the login-success page, or null
        /// for any other URL.
        /// </summary>
        static string GetAccessToken(string url)
        {
            if (url == null || !url.StartsWith(RedirectUri))
            {
                return null;
            }

            int hash = url.IndexOf('#');
            if (hash < 0)
            {
                return null;
            }

            foreach (string pair in url.Substring(hash + 1).Split('&'))
            {
                if (pair.StartsWith("access_token="))
                {
                    return Uri.UnescapeDataString(pair.Substring("access_token=".Length));
                }
            }
            return null;
        }
    }
}
