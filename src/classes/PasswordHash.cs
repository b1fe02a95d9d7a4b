using System;
using System.Security.Cryptography;

namespace ShopzillaAPI.classes
{
    // The admin password is kept in the Pass table as "salt:hash", both in Base64: PBKDF2 with
    // HMAC-SHA256 and 10000 rounds over the password and a random 16-byte salt.
    public class PasswordHash
    {
        public static string Hash(string password)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            return Convert.ToBase64String(salt) + ":" + Derive(password, salt);
        }

        public static bool Verify(string password, string stored)
        {
            string[] parts = stored.Split(':');
            return parts.Length == 2 && Derive(password, Convert.FromBase64String(parts[0])) == parts[1];
        }

        static string Derive(string password, byte[] salt)
        {
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, 10000, HashAlgorithmName.SHA256))
            {
                return Convert.ToBase64String(pbkdf2.GetBytes(32));
            }
        }
    }
}
