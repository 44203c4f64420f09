/*
 * Builds a key from a Base64 string. Its decoded bytes, once reversed, end in a 32-byte
 * HMAC-SHA256 tag computed over the bytes before it. When the tag matches, those preceding bytes
 * are deserialized as an Extension, whose name, id and description fill a valid key. Every failure
 * path returns an invalid key named "Unknown" with spec id -1 instead of throwing.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Configuration.Generator.Shared.Services;
using FMB.Portation;
using NLog;

namespace Configuration.Generator.Spec;

public class Key : IKey
{
    private static readonly Logger Log = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// HMAC key shared by every call to Create.
    /// </summary>
    private static readonly byte[] _key = Encoding.ASCII.GetBytes("HMAC_KEY_PLACEHOLDER");

    public Key() { }

    public Key(string keyString, string name, int specId, string description, bool isValid = false)
    {
        KeyString = keyString;
        Name = name;
        SpecId = specId;
        Description = description;
        IsValid = isValid;
    }

    public string KeyString { get; }
    public string Name { get; }
    public int SpecId { get; }
    public string Description { get; }
    public bool IsValid { get; }

    private static byte[] HmacBytes(byte[] inputBytes)
    {
        var hasher = new HMACSHA256(_key);
        return hasher.ComputeHash(inputBytes);
    }

    public static Key Create(string key)
    {
        Log.Debug("Creating new key");
        try
        {
            // After reversal, the tag sits in the last 32 bytes.
            var keyData = Convert.FromBase64String(key).Reverse().ToArray();

            // If the input decodes to fewer than 32 bytes, this length is negative and throws. The
            // catch below then turns that into an invalid key.
            var keyBytes = new byte[keyData.Length - 32];
            var hashBytes = new byte[32];

            Buffer.BlockCopy(keyData, 0, keyBytes, 0, keyData.Length - 32);
            Buffer.BlockCopy(keyData, keyData.Length - 32, hashBytes, 0, 32);

            var computedHash = HmacBytes(keyBytes);

            // A mismatch in any of the 32 bytes rejects the key before any deserialization.
            for (var i = 0; i < 32; i++)
            {
                if (computedHash[i] != hashBytes[i])
                {
                    return new Key(null, "Unknown", -1, null, false);
                }
            }

            if (FileStore.Instance.XmlDeserialize(keyBytes, out Extension extension))
            {
                // The original Base64 text is kept as KeyString.
                return new Key(key, extension.Name, extension.Id, extension.Description, true);
            }
        }
        catch (Exception e)
        {
            // Bad Base64 and other errors are logged, and control then falls through to the
            // invalid key.
            Log.Error(e, "Invalid key");
        }
        return new Key(null, "Unknown", -1, null, false);
    }
}
