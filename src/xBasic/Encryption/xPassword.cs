/*
 * Hashes strings and checks passwords against stored hashes. GetHashOf gives either an unsalted
 * SHA-256 hex digest or a salted PBKDF2 hash with its salt, both in Base64 for the salted form.
 * Verification takes the MD5 path only when the stored salt is null and the PBKDF2 path otherwise.
 * A salted hash must be stored together with its salt and checked under the same size and
 * iteration settings.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.IdentityModel.Tokens;

namespace xBasic.Encryption;

public static class xPassword
{
  
    public static string GetHashOf(this string inputString)
    {
        using SHA256 sha256 = SHA256.Create();
        var inputBytes = Encoding.UTF8.GetBytes(inputString);

        // The dash-separated hex string loses its dashes and is lowercased, giving 64 characters.
        return BitConverter.ToString(sha256.ComputeHash(inputBytes)).Replace("-", "").ToLowerInvariant();
    }

    private static string GetHashOfMD5(this string inputString)
    {
        if (inputString == "" || inputString == null) return "";

        var sb = new StringBuilder();
        // "X2" writes uppercase hex, 32 characters, so stored MD5 values must match in that case.
        foreach (byte item in MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(inputString)))
            sb.Append(item.ToString("X2"));
        return sb.ToString();
    }

    /// <summary>
    /// Verification recomputes with these current values, so changing any of them stops existing
    /// hashes from matching.
    /// </summary>
    private static int SaltSize = 16, KeySize = 32, Iterations = 10000;

    public static string GetHashOf(this string inputString, out string saltBase64)
    {
        saltBase64 = "";
        // Empty or null input gives an empty hash and an empty salt.
        if (inputString == "" || inputString == null) return "";

        // A fresh 16-byte salt on each call makes equal passwords hash differently. Its Base64
        // form is 24 characters, and the 32-byte key encodes to 44.
        var salt = RandomNumberGenerator.GetBytes(SaltSize);
        saltBase64 = System.Convert.ToBase64String(salt);

        return System.Convert.ToBase64String(
                        Rfc2898DeriveBytes.Pbkdf2(
                                inputString
                              , salt
                              , Iterations
                              , HashAlgorithmName.SHA256
                              , KeySize
                              )
                   );
    }

    public static bool VerifyPassword(this string password, string storedHashBase64, string saltBase64)
    {
        // Only a null salt selects MD5; an empty salt string still goes down the PBKDF2 path.
        if (saltBase64 == null) return GetHashOfMD5(password) == storedHashBase64;
        return VerifyPasswordSHA256(password, storedHashBase64, saltBase64);
    }

    private static bool VerifyPasswordSHA256(this string password, string storedHashBase64, string saltBase64)
    {
        // An empty password matches only an empty stored hash, mirroring GetHashOf's empty result
        // for empty input.
        if (password.IsNullOrEmpty() != storedHashBase64.IsNullOrEmpty())
            return false;

        if (password.IsNullOrEmpty() && storedHashBase64.IsNullOrEmpty())
            return true;

        // A malformed Base64 salt or hash throws a FormatException.
        var salt = System.Convert.FromBase64String(saltBase64);
        var storedHash = System.Convert.FromBase64String(storedHashBase64);
        var computedHash = Rfc2898DeriveBytes.Pbkdf2(
              password
            , salt
            , Iterations
            , HashAlgorithmName.SHA256
            , KeySize
        );

        // Compare hashes securely
        return CryptographicOperations.FixedTimeEquals(computedHash, storedHash);
    }

}
