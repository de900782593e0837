// Stand-in for UnityEngine.Networking upload and download handlers: DownloadHandlerBuffer keeps the body; DownloadHandlerFile writes it to a file.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }

        /// <summary>
        /// This stub does nothing here, while Unity's Dispose frees the handler's native memory.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public abstract class DownloadHandler : IDisposable
    {
        public bool isDone { get; private set; }

        public virtual byte[] data
        {
            get { return null; }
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
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        private readonly string _path;
        private FileStream _file;

        public DownloadHandlerFile(string path)
        {
            _path = path;
        }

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
