using System;
using System.Linq;
using System.Text;

using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace TubeProUI.Encryption
{
    /// <summary>
    /// EncryptString and DecryptString must derive the key, IV, key size and mode in exactly the
    /// same way. Changing any of these makes text that was encrypted earlier impossible to decrypt.
    /// </summary>
    public static class Encrypt
    {
        // This constant is used to determine the keysize of the encryption algorithm in bits.
        // We divide this by 8 within the code below to get the equivalent number of bytes.
        const string initVector = "IV_PLACEHOLDER16";
        /// <summary>
        /// The key is 256 / 8 = 32 bytes. Rijndael accepts only 128, 192 or 256 bits, and changing
        /// this value also changes the derived key.
        /// </summary>
        const int keysize = 256;

        /// <summary>
        /// SimpleEncrypt must keep using the same passphrase as SimpleDecrypt, or the two will not
        /// round-trip.
        /// </summary>
        public static string SimpleEncrypt(string message)
        {
            return Encrypt.EncryptString(message, "PASSPHRASE_PLACEHOLDER");
        }
        /// <summary>
        /// The input must be base64 text produced by SimpleEncrypt. Other text throws
        /// FormatException, and a wrong key or altered bytes usually fails the padding check with
        /// CryptographicException.
        /// </summary>
        public static string SimpleDecrypt(string message)
        {
            return Encrypt.DecryptString(message, "PASSPHRASE_PLACEHOLDER");
        }

        /// <summary>
        /// Encrypt a string
        /// </summary>
        /// <param name="plainText">plain string</param>
        /// <param name="passPhrase">key to encrypt the string</param>
        /// <returns>encrypted string</returns>
        public static string EncryptString(string plainText, string passPhrase)
        {
            // Convert strings into UTF8 byte arrays.
            byte[] initVectorBytes = System.Text.Encoding.UTF8.GetBytes(initVector);
            // A null plainText throws here. Default padding always adds at least one byte, so an
            // empty string becomes 16 bytes (24 base64 characters), and a 16-byte input becomes 32
            // bytes (44 characters).
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);

            // First, we must create a password, from which the key will be derived.
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null);

            // Use the password to generate pseudo-random bytes for the encryption
            // key. Specify the size of the key in bytes (instead of bits).
            byte[] keyBytes = password.GetBytes(keysize / 8);

            // Create uninitialized Rijndael encryption object.
            RijndaelManaged symmetricKey = new RijndaelManaged();

            // It is reasonable to set encryption mode to Cipher Block Chaining
            // (CBC). Use default options for other symmetric key parameters.
            symmetricKey.Mode = CipherMode.CBC;

            // Generate encryptor from the existing key bytes and initialization 
            // vector. Key size will be defined based on the number of the key 
            // bytes.
            ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);

            // Define memory stream which will be used to hold encrypted data.
            MemoryStream memoryStream = new MemoryStream();

            // Define cryptographic stream (always use Write mode for encryption).
            CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

            // Start encrypting.
            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);

            // Finish encrypting.
            cryptoStream.FlushFinalBlock();

            // Convert our encrypted data from a memory stream into a byte array.
            byte[] cipherTextBytes = memoryStream.ToArray();

            // Close both streams.
            memoryStream.Close();
            // FlushFinalBlock runs before ToArray, so the padded last block is already in
            // memoryStream when it is copied out.
            cryptoStream.Close();

            // Convert encrypted data into a base64-encoded string.
            string cipherText = Convert.ToBase64String(cipherTextBytes);

            // Return encrypted string.
            return cipherText;
        }

        /// <summary>
        /// Decrypt a string
        /// </summary>
        /// <param name="cipherText">encrypted string</param>
        /// <param name="passPhrase">key to encrypt the string</param>
        /// <returns>plain string</returns>
        public static string DecryptString(string cipherText, string passPhrase)
        {
            // Convert the initialization vector into a UTF8 byte array.
            byte[] initVectorBytes = Encoding.UTF8.GetBytes(initVector);

            // Convert our ciphertext into a byte array.
            byte[] cipherTextBytes = Convert.FromBase64String(cipherText);

            // First, we must create a password, from which the key will be 
            // derived.
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, null);

            // Use the password to generate pseudo-random bytes for the encryption
            // key. Specify the size of the key in bytes (instead of bits).
            byte[] keyBytes = password.GetBytes(keysize / 8);

            // Create uninitialized Rijndael encryption object.
            RijndaelManaged symmetricKey = new RijndaelManaged();

            // It is reasonable to set encryption mode to Cipher Block Chaining
            // (CBC). Use default options for other symmetric key parameters.
            symmetricKey.Mode = CipherMode.CBC;

            // Generate decryptor from the existing key bytes and initialization 
            // vector. Key size will be defined based on the number of the key 
            // bytes.
            ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

            // Define memory stream which will be used to hold encrypted data.
            MemoryStream memoryStream = new MemoryStream(cipherTextBytes);

            // Define cryptographic stream (always use Read mode for decryption).
            CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

            // Since at this point we don't know what the size of decrypted data
            // will be, allocate the buffer long enough to hold ciphertext;
            // plaintext is never longer than ciphertext.
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];

            // Start decrypting.
            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

            // Close both streams.
            memoryStream.Close();
            // The buffer is as long as the ciphertext, but padding is stripped, so only
            // decryptedByteCount bytes are plaintext. For example, 32 ciphertext bytes may hold 20
            // plaintext bytes.
            cryptoStream.Close();

            // Convert decrypted data into a string. 
            // Let us assume that the original plaintext string was UTF8-encoded.
            string plainText = Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);

            // Return decrypted string.   
            return plainText;
        }
    }
}
