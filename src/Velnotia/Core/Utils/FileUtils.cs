/*
 * Resolves paths, reads and writes JSON with Newtonsoft.Json, and stores text encrypted with
 * AES-CBC. Encrypt and Decrypt both get their cipher from CreateAes, so EncryptedFileToString
 * reads back what EncryptStringToFile wrote. DeserializeFromResourcesFile expects the same byte
 * layout, base64-encoded.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityLogger;

namespace Velnotia.Core.Utils
{
    /// <summary>
    /// File and JSON helpers. With persistent set, a path is taken relative to
    /// Application.persistentDataPath. Encrypted files hold an AES-CBC body after its 16-byte IV.
    /// </summary>
    public static class FileUtils
    {
        private static readonly ILog Log = LogManager.GetLogger("FileUtils");

        /// <summary>
        /// Hashed with SHA-256 into the 32-byte AES key, so every encrypted file shares one key,
        /// and changing this text makes existing files unreadable.
        /// </summary>
        private const string KeySeed = "Velnotia.Core.Utils.FileUtils.Model";

        public static bool FileExists(this string path, bool persistent = false)
        {
            return File.Exists(GetPath(path, persistent));
        }

        public static bool IsValidJson(this string json)
        {
            try
            {
                // Any JSON token passes, not only objects: text such as 5 or true counts as valid.
                JToken.Parse(json);
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
        }

        public static void EncryptStringToFile(string text, string path)
        {
            File.WriteAllBytes(path, Encrypt(Encoding.UTF8.GetBytes(text)));
        }

        public static string EncryptedFileToString(string path)
        {
            return Encoding.UTF8.GetString(Decrypt(File.ReadAllBytes(path)));
        }

        public static void SerializeToJson(object obj, string path, bool persistent = false)
        {
            File.WriteAllText(GetPath(path, persistent), JsonConvert.SerializeObject(obj));
        }

        public static T DeserializeFromJson<T>(string path, bool persistent = false)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(GetPath(path, persistent)));
        }

        /// <summary>
        /// Reads a TextAsset from Resources; an encrypted one holds the encrypted bytes as base64.
        /// A missing asset is logged and gives the default.
        /// </summary>
        public static T DeserializeFromResourcesFile<T>(string path, bool encrypted = false)
        {
            var asset = Resources.Load<TextAsset>(path);
            if (asset == null)
            {
                Log.ErrF("Resource not found: {0}", path);
                return default(T);
            }
            var text = encrypted ? Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(asset.text))) : asset.text;
            return JsonConvert.DeserializeObject<T>(text);
        }

        private static string GetPath(string path, bool persistent)
        {
            // Path.Combine returns an already rooted path unchanged, so persistent has no effect
            // on such a path.
            return persistent ? Path.Combine(Application.persistentDataPath, path) : path;
        }

        private static Aes CreateAes()
        {
            // Aes.Create makes a fresh random IV on each call and only the key is replaced, so the
            // same text encrypts differently each time.
            var aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(KeySeed));
            return aes;
        }

        private static byte[] Encrypt(byte[] data)
        {
            using (var aes = CreateAes())
            {
                // With the default PKCS7 padding, 20 bytes of text become 32 bytes of ciphertext,
                // so the output is the 16-byte IV plus those 32, 48 bytes in all.
                return aes.IV.Concat(aes.EncryptCbc(data, aes.IV)).ToArray();
            }
        }

        private static byte[] Decrypt(byte[] data)
        {
            using (var aes = CreateAes())
            {
                // The first 16 bytes are read as the IV and the rest as ciphertext, so the input
                // must be at least 16 bytes long.
                return aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16));
            }
        }
    }
}
