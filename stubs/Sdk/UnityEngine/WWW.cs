// Stand-in for UnityEngine.WWW: a real GET through UnityWebRequest; yieldable until isDone.
using System;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's WWW, there is no text property or POST constructor.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly UnityWebRequest _request;

        public WWW(string url)
        {
            this.url = url;
            _request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbGET, new DownloadHandlerBuffer(), null);
            _request.SendWebRequest();
        }

        public string url { get; private set; }

        /// <summary>Null when the request succeeded, as WWW reports it.</summary>
        public string error
        {
            get
            {
                if (!_request.isDone) return null;
                if (_request.isNetworkError || _request.isHttpError) return _request.error ?? ("HTTP " + _request.responseCode);
                return null;
            }
        }

        public byte[] bytes
        {
            get { return _request.isDone ? _request.downloadHandler.data : new byte[0]; }
        }

        public override bool keepWaiting
        {
            get { return !_request.isDone; }
        }

        public void Dispose()
        {
            _request.Dispose();
        }
    }
}
