/*
 * Estimates the offset between local time and a server clock and applies it through
 * utils.UnixTime.AddShift. SyncTime must run as a Unity coroutine. It sends three GET requests one
 * after another, each through a private Req object that waits on a UnityWebRequest and exposes
 * Failed and ResultTime. Each successful sample is the server's reported time minus the local
 * reading taken just before that request. The mean of the successful samples becomes the shift,
 * and nothing is applied if every request fails.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace system
{
    public static class TimeSync
    {

        public static IEnumerator SyncTime()
        {
            // Failed slots stay 0, so summing all three and dividing by count gives the mean of
            // the successful samples only: samples 0.5, failed and 0.7 give 1.2 / 2 = 0.6.
            var times = new double[3];
            var count = 0;
            for (var i = 0; i < 3; i++)
            {
                var time = utils.UnixTime.Microtime();
                var req = new Req();
                times[i] = 0;
                yield return req.Request();
                if (req.Failed)
                {
                    continue;
                }

                var requestTime = Math.Round(req.ResultTime - time, 4);
                times[i] = requestTime;
                count++;
            }
            if (count == 0)
            {
                yield break;
            }
            var res = times.Aggregate((double a, double b) => a + b);
            var diff = Math.Round(res / count, 4);
            utils.UnixTime.AddShift(diff);
        }

        private class Req
        {
            public bool Failed => _failed;
            public double ResultTime { get; private set; }

            private string _response;
            /// <summary>
            /// Starts true, so a request counts as failed unless it completes without an HTTP or
            /// network error.
            /// </summary>
            private bool _failed = true;

            public Req()
            {
            }

            public IEnumerator Request()
            {
                var webRequest = new UnityWebRequest(Settings.Rpc.CurrentTimeUrl)
                {
                    useHttpContinue = false,
                    chunkedTransfer = false,
                    timeout = 30,
                    method = UnityWebRequest.kHttpVerbGET,
                    downloadHandler = new DownloadHandlerBuffer()
                };
                yield return webRequest.Send();
                if (!webRequest.isHttpError && !webRequest.isNetworkError)
                {
                    try
                    {
                        var data = webRequest.downloadHandler.data;
                        var resultString = Encoding.UTF8.GetString(data);
                      
                       // With InvariantCulture the parse expects '.' as the decimal separator,
                       // whatever the device locale.
                       ResultTime = double.Parse(resultString, CultureInfo.InvariantCulture);
                    }
                    catch (UnityException)
                    {
                        Debug.Log("RpcRequestError: json parsing fail");
                    }

                    _failed = false;
                }
            }
        }
    }
}
