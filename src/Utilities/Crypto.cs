using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace SolraFen.Utilities
{    
    /// <summary>
    /// Stateless helpers for password-based AES text encryption and for reading and writing single
    /// values in the platform's secure storage.
    /// </summary>
    public static class Crypto
    {
        // A new random salt and IV for each encryption are kept in front of the encrypted bytes.
        const int SaltSize = 16;

        // To decrypt data, use: Return Crypto.Decrypt(your encrypted text variable, "your password")
        // To re-encrypt updated data: Return Crypto.Encrypt(your decrypted text variable, "your password")
        static internal string Encrypt(string textToEncrypt, string encryptionPassword)
        {
            string result;
            try
            {
                byte[] salt = RandomNumberGenerator.GetBytes(SaltSize);
                RijndaelManaged algorithm = GetAlgorithm(encryptionPassword, salt);

                if (textToEncrypt == null || textToEncrypt == "")
                {
                    return "";
                }

                byte[] toEncryptArray = Encoding.UTF8.GetBytes(textToEncrypt);

                byte[] encryptedBytes;

                using (ICryptoTransform encryptor = algorithm.CreateEncryptor(algorithm.Key, algorithm.IV))
                {
                    encryptedBytes = InMemoryCrypt(toEncryptArray, encryptor);
                }

                // Stored layout is salt (16 bytes), then IV (BlockSize/8, 16 bytes for the default
                // 128-bit block), then ciphertext, all Base64. With the default PKCS7 padding, a
                // 5-byte text pads to 16 bytes, giving 48 bytes in total and 64 Base64 characters.
                result = Convert.ToBase64String(salt.Concat(algorithm.IV).Concat(encryptedBytes).ToArray());
            }
            catch
            {
                result = "";
            }

            return result;
        }

        // To decrypt updated data, use: Return Crypto.Decrypt(your encrypted text variable, "your password")
        // To re-encrypt data: Return Crypto.Encrypt(your decrypted text variable, "your password")
        static internal string Decrypt(string encryptedText, string encryptionPassword)
        {
            string result;
            try
            {
                byte[] storedBytes = Convert.FromBase64String(encryptedText ?? "");
                // The key is re-derived from the stored salt. A different password gives a
                // different key, which usually fails on padding and lands in the catch as "".
                RijndaelManaged algorithm = GetAlgorithm(encryptionPassword, storedBytes.Take(SaltSize).ToArray());

                if (encryptedText == null || encryptedText == "")
                {
                    return "";
                }

                // These offsets must match the layout written by Encrypt. Changing SaltSize or the
                // block size makes existing stored strings unreadable.
                algorithm.IV = storedBytes.Skip(SaltSize).Take(algorithm.BlockSize / 8).ToArray();
                byte[] encryptedBytes = storedBytes.Skip(SaltSize + algorithm.BlockSize / 8).ToArray();
                byte[] decryptedBytes;

                using (ICryptoTransform decryptor = algorithm.CreateDecryptor(algorithm.Key, algorithm.IV))
                {
                    decryptedBytes = InMemoryCrypt(encryptedBytes, decryptor);
                }

                result = Encoding.UTF8.GetString(decryptedBytes);
            }
            catch
            {
                result = "";
            }

            return result;
        }

        static private byte[] InMemoryCrypt(byte[] data, ICryptoTransform transform)
        {
            MemoryStream memory = new MemoryStream();

            // The CryptoStream must be disposed before ToArray so the final padded block is
            // flushed into memory. ToArray still works on the closed MemoryStream.
            using (Stream stream = new CryptoStream(memory, transform, CryptoStreamMode.Write))
            {
                stream.Write(data, 0, data.Length);
            }

            return memory.ToArray();
        }

        static private RijndaelManaged GetAlgorithm(string encryptionPassword, byte[] salt)
        {
            // See MSDN article for best practices on hashing password-based cryptography: Rfc2898DeriveBytes class at msdn.microsoft.com
            Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(encryptionPassword, salt, 100000, HashAlgorithmName.SHA256);

            RijndaelManaged algorithm = new RijndaelManaged();

            // The default RijndaelManaged KeySize is 256, so 32 key bytes are taken from PBKDF2.
            int bytesForKey = algorithm.KeySize / 8;

            // You can vary the password, but you must always decrypt using the same password you used to encrypt
            // The IV stays the algorithm's own random one.
            algorithm.Key = key.GetBytes(bytesForKey);

            return algorithm;
        }

        // Secured Storage

        static public async Task GetUsername(Action<string> callback)
        {
            string value = "";

            try
            {
                // GetAsync returns null when the key was never stored, and that is passed on as
                // "".
                value = await Xamarin.Essentials.SecureStorage.GetAsync("secureUsername");

                callback(value ?? "");
            }
            catch
            {
                // Possible that device doesn't support secure storage on device, though unlikely.
                callback("");
            }
        }

        static public async Task SetUsername(string value, Action<bool> callback)
        {
            try
            {
                // Blank or whitespace values delete the entry instead of storing them, so a later
                // get yields "".
                if (String.IsNullOrWhiteSpace(value))
                {
                    Xamarin.Essentials.SecureStorage.Remove("secureUsername");
                }
                else
                {
                    await Xamarin.Essentials.SecureStorage.SetAsync("secureUsername", value);
                }

                callback(true);
            }
            catch
            {
                // Possible that device doesn't support secure storage on device, though unlikely.
                callback(false);
            }
        }

        static public async Task GetBiometry(Action<string> callback)
        {
            string value = "";

            try
            {
                value = await Xamarin.Essentials.SecureStorage.GetAsync("secureBiometry");

                callback(value ?? "");
            }
            catch
            {
                // Possible that device doesn't support secure storage on device, though unlikely.
                callback("");
            }
        }

        static public async Task SetBiometry(string value, Action<bool> callback)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(value))
                {
                    Xamarin.Essentials.SecureStorage.Remove("secureBiometry");
                }
                else
                {
                    await Xamarin.Essentials.SecureStorage.SetAsync("secureBiometry", value);
                }

                callback(true);
            }
            catch
            {
                // Possible that device doesn't support secure storage on device, though unlikely.
                callback(false);
            }
        }

        static public async Task GetIV(Action<string> callback)
        {
            string value = "";

            try
            {
                value = await Xamarin.Essentials.SecureStorage.GetAsync("secureIV");

                callback(value ?? "");
            }
            catch
            {
                // Possible that device doesn't support secure storage on device, though unlikely.
                callback("");
            }
        }

        static public async Task SetIV(string value, Action<bool> callback)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(value))
                {
                    Xamarin.Essentials.SecureStorage.Remove("secureIV");
                }
                else
                {
                    await Xamarin.Essentials.SecureStorage.SetAsync("secureIV", value);
                }

                callback(true);
            }
            catch
            {
                // Possible that device doesn't support secure storage on device, though unlikely.
                callback(false);
            }
        }
    }
}
