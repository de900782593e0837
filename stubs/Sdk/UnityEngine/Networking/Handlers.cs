// Stand-in for UnityEngine.Networking upload and download handlers: UploadHandlerRaw sends bytes; DownloadHandlerBuffer keeps the body; DownloadHandlerFile writes it to a file.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public float progress { get { return 0f; } }

        public void Dispose()
        {
        }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public abstract class DownloadHandler : IDisposable
    {
        public bool isDone { get; private set; }

        public virtual byte[] data
        {
            get { return null; }
        }

        public virtual string text
        {
            get
            {
                byte[] d = data;
                return d == null ? null : Encoding.UTF8.GetString(d);
            }
        }

        internal virtual void Begin(long? length)
        {
            isDone = false;
        }

        internal abstract void Receive(byte[] buffer, int count);

        internal virtual void Complete()
        {
            isDone = true;
        }

        public virtual void Dispose()
        {
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        private readonly MemoryStream _body = new MemoryStream();

        public override byte[] data
        {
            get
            {
                lock (_body) return _body.ToArray();
            }
        }

        internal override void Begin(long? length)
        {
            base.Begin(length);
            lock (_body) _body.SetLength(0);
        }

        internal override void Receive(byte[] buffer, int count)
        {
            lock (_body) _body.Write(buffer, 0, count);
        }

        public static string GetContent(UnityWebRequest www)
        {
            return www.downloadHandler == null ? null : www.downloadHandler.text;
        }
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        private readonly string _path;
        private FileStream _file;

        public DownloadHandlerFile(string path)
        {
            _path = path;
        }

        public DownloadHandlerFile(string path, bool append) : this(path)
        {
        }

        public bool removeFileOnAbort { get; set; }

        internal override void Begin(long? length)
        {
            base.Begin(length);
            string dir = Path.GetDirectoryName(_path);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            _file = new FileStream(_path, FileMode.Create, FileAccess.Write);
        }

        internal override void Receive(byte[] buffer, int count)
        {
            _file.Write(buffer, 0, count);
        }

        internal override void Complete()
        {
            if (_file != null)
            {
                _file.Dispose();
                _file = null;
            }
            base.Complete();
        }

        public override void Dispose()
        {
            Complete();
        }
    }
}
