/*
 * Encrypts and decrypts strings through ASP.NET Core Data Protection, using one provider that the
 * static constructor creates once. Keys are persisted to a directory. Each purpose value selects
 * its own protector, so text must be decrypted with the same purpose, application name and key
 * directory it was encrypted with.
 */
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.DataProtection.AuthenticatedEncryption;
using Microsoft.AspNetCore.DataProtection.AuthenticatedEncryption.ConfigurationModel;
using System;
using System.Security.Cryptography;

namespace xBasic.Encryption
{
    public static class xEncrypt
    {
        /// <summary>
        /// The path is relative to the working directory. Keys must remain there for earlier
        /// ciphertexts to decrypt after a restart.
        /// </summary>
        static readonly string keyPath = "./config/keys";
        static IDataProtectionProvider _provider { get; set; }
        static xEncrypt()
        {
            _provider = DataProtectionProvider.Create(new System.IO.DirectoryInfo(keyPath), options =>
            {
                options.SetApplicationName("xPlatform");
                // New keys are created every 90 days. Older keys stay in the ring and can still
                // decrypt what they protected.
                options.SetDefaultKeyLifetime(TimeSpan.FromDays(90));
                options.UseCryptographicAlgorithms(new AuthenticatedEncryptorConfiguration
                {
                    EncryptionAlgorithm = EncryptionAlgorithm.AES_256_CBC,
                    ValidationAlgorithm = ValidationAlgorithm.HMACSHA512
                });
            });
        }


        public static string Encrypt(this string plain, xEncryptPurpose purpose)
        {
            // Null and empty input both return "" without encryption.
            if (string.IsNullOrEmpty(plain)) return plain ?? "";
            return _provider.CreateProtector("xPlatform." + purpose.ToString()).Protect(plain);

        }

        public static string Decrypt(this string cipher, xEncryptPurpose Purpose)
        {
            if (string.IsNullOrEmpty(cipher)) return cipher ?? "";
            // Unprotect throws a CryptographicException when the text was altered or was protected
            // under another purpose or key ring.
            return _provider.CreateProtector("xPlatform." + Purpose.ToString()).Unprotect(cipher);
        }




    }
}
