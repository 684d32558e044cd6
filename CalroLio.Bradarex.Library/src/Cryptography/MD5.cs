using System.Text;

namespace CalroLio.Bradarex.Library.Cryptography
{
    public static class MD5
    {
        /// <summary>
        /// The MD5 hash of the UTF-8 bytes of the text, as hexadecimal digits (upper case).
        /// </summary>
        public static string GetHashString(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));

                var builder = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    builder.Append(b.ToString("X2"));
                }
                return builder.ToString();
            }
        }
    }
}
