// Stand-in for the HTTP SDK's request and response (BestHTTP.HTTPRequest, HTTPResponse): what a WebSocket's
// upgrade request carries, the proxy to use and, when the server refused the upgrade, its status.
using System;

namespace BestHTTP
{
    public class HTTPRequest
    {
        public HTTPRequest(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }
        public HTTPProxy Proxy { get; set; }
        public HTTPResponse Response { get; internal set; }
    }

    public class HTTPResponse
    {
        public HTTPResponse(int statusCode, string message)
        {
            StatusCode = statusCode;
            Message = message;
        }

        public int StatusCode { get; }
        public string Message { get; }
    }
}
