using System;
using System.IO;
using System.Security.Cryptography;

namespace utils
{
    public static class IndexerUtils
    {
        /// <summary>
        /// The file's MD5 as lower-case hex, as the asset index lists it; an empty string when the
        /// file is not there (a download that failed before writing it).
        /// </summary>
        public static string CalculateMd5(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }

            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
