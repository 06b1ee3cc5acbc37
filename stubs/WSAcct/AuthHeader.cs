// Stand-in for the remote WSAcct SOAP service and its generated client: the SOAP header
// that WebService sets on the client. The stand-in does the server's work in process over a
// data file (see WSAcct.cs) and takes this header as given.
namespace BELVOVEX.Droid.WSJsonES
{
    public class AuthHeader
    {
        public string userName { get; set; }

        public string password { get; set; }

        public string tokenApi { get; set; }
    }
}
