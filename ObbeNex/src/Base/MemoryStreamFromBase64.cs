/*
 * Decodes Base64 text into a new MemoryStream, first padding it with '=' to a multiple of four
 * characters.
 */
using System;
using System.IO;
using System.Text;

namespace ObbeNex.Base
{
    public static class MemoryStreamFromBase64
    {
        public static MemoryStream Create(String Base64)
        {
            // Example: a length of 10 gives mod4 2, so two '=' are appended to reach 12.
            int mod4 = Base64.Length % 4;
            StringBuilder sb = new StringBuilder();
            sb.Append(Base64);
            if (mod4 > 0)
            {
                for (int i = 0; i < 4 - mod4; i++)
                {
                    sb.Append('=');
                }
            }

            return new MemoryStream(Convert.FromBase64String(sb.ToString()));
        }
    }
}
