// Stand-in for Facebook's sign-in (the OAuth dialog and the Graph profile call), on 127.0.0.1.
// Usage: dotnet run --project stubs/Facebook -- PORT EMAIL FIRST_NAME LAST_NAME GENDER
// The OAuth dialog (/oauth/authorize?...&redirect_uri=URI) signs that person in at once and
// redirects (302) to URI#access_token=TOKEN; /me?...&access_token=TOKEN answers the person's JSON.
// Runs until killed.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;

if (args.Length != 5)
{
    Console.Error.WriteLine("usage: Facebook PORT EMAIL FIRST_NAME LAST_NAME GENDER");
    return 2;
}

string prefix = $"http://127.0.0.1:{args[0]}/";
string token = Guid.NewGuid().ToString("N");
string profile = JsonSerializer.Serialize(new Dictionary<string, string>
{
    ["id"] = "100000000000001",
    ["email"] = args[1],
    ["first_name"] = args[2],
    ["last_name"] = args[3],
    ["gender"] = args[4],
});

var listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine($"listening on {prefix.TrimEnd('/')}");

while (true)
{
    HttpListenerContext context = listener.GetContext();
    HttpListenerRequest request = context.Request;
    HttpListenerResponse response = context.Response;
    string path = request.Url.AbsolutePath;
    string body = "";

    if (path == "/oauth/authorize" && request.QueryString["redirect_uri"] is string redirectUri)
    {
        response.StatusCode = 302;
        response.RedirectLocation = $"{redirectUri}#access_token={token}&expires_in=5183999";
    }
    else if (path == "/me" && request.QueryString["access_token"] == token)
    {
        response.ContentType = "application/json";
        body = profile;
    }
    else if (path == "/me")
    {
        response.StatusCode = 400;
        response.ContentType = "application/json";
        body = "{\"error\":{\"message\":\"Invalid OAuth access token.\",\"type\":\"OAuthException\",\"code\":190}}";
    }
    else
    {
        response.StatusCode = 404;
    }

    byte[] bytes = Encoding.UTF8.GetBytes(body);
    response.ContentLength64 = bytes.Length;
    response.OutputStream.Write(bytes);
    response.Close();
}
