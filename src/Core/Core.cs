/*
 * Converts dates to and from yyMMdd integers, and encrypts text with AES to Base64 and back. Each
 * Encrypt or Decrypt call makes its own Aes object, so the calls share no state.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZentaLor.Core
{
    public enum NumericCompareResult
    {
        None,
        Less,
        Equal,
        Great
    }
}

namespace ZentaLor.Core.Date
{
    /// <summary>
    /// Dates kept as yyMMdd numbers in the 2000s: 501231 is 31 Dec 2050.
    /// </summary>
    public static class DateHelper
    {
        public static DateTime FromInt32(int value)
        {
            // The digits are split by integer division: 501231 gives year 2050, month 12, day 31.
            // A month or day out of range, such as 0, makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            return new DateTime(2000 + value / 10000, value / 100 % 100, value % 100);
        }

        public static int ToInt32(DateTime date)
        {
            // The century is dropped, so 2150 and 2050 give the same number, and FromInt32 turns
            // it back into 2050.
            return date.Year % 100 * 10000 + date.Month * 100 + date.Day;
        }
    }
}

namespace ZentaLor.Core.Encryption
{
    /// <summary>
    /// AES over UTF-8 text, the cipher text in Base64.
    /// </summary>
    public static class RijndaelCrypto
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("ZentaLor.Rights.Key.2024.AES-256");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("ZentaLor.Rights!");

        public static string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(Key, IV))
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string Decrypt(string text)
        {
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(Key, IV))
            {
                // Input that is not valid Base64 throws FormatException before any decryption
                // takes place.
                var bytes = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }
    }
}

namespace ZentaLor.Core.WebApi
{
    public class WebTraceObject { }

    public class Photo { }
}
