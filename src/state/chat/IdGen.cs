/*
 * Makes message ids by hashing a session base string plus an increasing counter with SHA-1 and
 * writing the 40 hex digits. InitR must run before NextId so that the base holds the process tick
 * count, the user id and the server time.
 */
using System.Security.Cryptography;
using System.Text;
using system.storage;
using ui.scene;

namespace state.chat {
    public class IdGen {
        private static string _base = null;
        private static int _next = 0;
        
        public static void InitR(int userId) {
            _base = System.Environment.TickCount + ":" + userId + ":" + Ticker.ServerClock.Get() + ":";  
        }

        public static string NextId() {
            var hash = new SHA1Managed().ComputeHash(Encoding.UTF8.GetBytes(_base + _next++));
            var sb = new StringBuilder(hash.Length * 2);
            foreach (var b in hash)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
