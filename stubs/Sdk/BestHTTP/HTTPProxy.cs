// Stand-in for the HTTP SDK's proxy settings (BestHTTP.HTTPProxy, Credentials): plain holders; a WebSocket given
// one connects through it.
using System;

namespace BestHTTP
{
    public class Credentials
    {
        public Credentials(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; }
        public string Password { get; }
    }

    public class HTTPProxy
    {
        public HTTPProxy(Uri address, Credentials credentials, bool isTransparent)
        {
            Address = address;
            Credentials = credentials;
            IsTransparent = isTransparent;
        }

        public Uri Address { get; }
        public Credentials Credentials { get; }
        public bool IsTransparent { get; }
    }
}
