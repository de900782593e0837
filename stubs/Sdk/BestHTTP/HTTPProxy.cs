// Stand-in for the HTTP SDK's proxy settings (BestHTTP.HTTPProxy, Credentials): plain holders; a WebSocket given
// one connects through it.
using System;

namespace BestHTTP
{
    public class Credentials
    {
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
