using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace TaltaBex
{
    /// <summary>
    /// The current security interface: AES-GCM with a key derived from the password (PBKDF2 over
    /// a random salt per value), or the library's own key for values of a document without a
    /// password. An encrypted value is salt | nonce | tag | cipher text; a wrong key fails the tag.
    /// </summary>
    public class RoyalSecurityInterface : RoyalSecurityInterfaceBase
    {
        private const int SaltSize = 16, NonceSize = 12, TagSize = 16, KeySize = 32, HashIterations = 10000;

        private static readonly byte[] StaticKey = SHA256.HashData(Encoding.UTF8.GetBytes("TaltaBex document key"));

        /// <summary>
        /// The salt of GetPasswordHash(password, ""), so the same password always gives the same hash.
        /// </summary>
        private static readonly byte[] HashSalt = SHA256.HashData(Encoding.UTF8.GetBytes("TaltaBex password hash"))[..SaltSize];

        private static readonly byte[] ContainerMagic = "TBXC"u8.ToArray();

        protected virtual HashAlgorithmName KeyHashAlgorithm => HashAlgorithmName.SHA256;

        protected virtual int KeyIterations => 10000;

        public override string Encrypt(string decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey)
        {
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(decryptedValue), useStaticKey, passwordOrEmptyForStaticKey));
        }

        public override byte[] Encrypt(byte[] decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey)
        {
            var result = new byte[SaltSize + NonceSize + TagSize + decryptedValue.Length];
            RandomNumberGenerator.Fill(result.AsSpan(0, SaltSize + NonceSize));
            using var aes = new AesGcm(GetKey(useStaticKey, passwordOrEmptyForStaticKey, result[..SaltSize]), TagSize);
            aes.Encrypt(result.AsSpan(SaltSize, NonceSize), decryptedValue, result.AsSpan(SaltSize + NonceSize + TagSize), result.AsSpan(SaltSize + NonceSize, TagSize));
            return result;
        }

        public override string Decrypt(string encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey)
        {
            return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(encryptedValue), useStaticKey, passwordOrEmptyForStaticKey));
        }

        public override byte[] Decrypt(byte[] encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey)
        {
            if (encryptedValue.Length < SaltSize + NonceSize + TagSize)
            {
                throw new CryptographicException("The value is not encrypted.");
            }

            var result = new byte[encryptedValue.Length - SaltSize - NonceSize - TagSize];
            using var aes = new AesGcm(GetKey(useStaticKey, passwordOrEmptyForStaticKey, encryptedValue[..SaltSize]), TagSize);
            aes.Decrypt(encryptedValue.AsSpan(SaltSize, NonceSize), encryptedValue.AsSpan(SaltSize + NonceSize + TagSize), encryptedValue.AsSpan(SaltSize + NonceSize, TagSize), result);
            return result;
        }

        private byte[] GetKey(bool useStaticKey, string password, byte[] salt)
        {
            return useStaticKey ? StaticKey : Rfc2898DeriveBytes.Pbkdf2(password ?? string.Empty, salt, KeyIterations, KeyHashAlgorithm, KeySize);
        }

        /// <summary>
        /// Base64 of salt | PBKDF2 hash. The salt is taken from the given hash when it holds one
        /// (so a stored hash is reproduced by the right password), else the fixed hash salt.
        /// </summary>
        public override string GetPasswordHash(string password, string hash = "")
        {
            var salt = HashSalt;
            var stored = new byte[SaltSize + KeySize];
            if (!string.IsNullOrEmpty(hash) && Convert.TryFromBase64String(hash, stored, out var length) && length == stored.Length)
            {
                salt = stored[..SaltSize];
            }

            var derived = Rfc2898DeriveBytes.Pbkdf2(password ?? string.Empty, salt, HashIterations, HashAlgorithmName.SHA256, KeySize);
            return Convert.ToBase64String([.. salt, .. derived]);
        }

        /// <summary>
        /// An empty hash stands for no password, which only the empty password matches.
        /// </summary>
        public override bool VerifyPassword(string documentPasswordHash, string password)
        {
            if (string.IsNullOrEmpty(documentPasswordHash))
            {
                return string.IsNullOrEmpty(password);
            }

            return CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(GetPasswordHash(password, documentPasswordHash)), Encoding.UTF8.GetBytes(documentPasswordHash));
        }

        /// <summary>
        /// The items are zipped (one entry per item, named "index.ItemType") and the zip is
        /// encrypted with the configuration's password, or the static key when it has none.
        /// </summary>
        public override byte[] GetSecureContainerContent(SecureContainerConfiguration config)
        {
            using var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                for (var i = 0; i < config.ContainerItems.Count; i++)
                {
                    using var entry = zip.CreateEntry($"{i}.{config.ContainerItems[i].ItemType}").Open();
                    entry.Write(config.ContainerItems[i].ItemContent);
                }
            }

            return [.. ContainerMagic, .. Encrypt(stream.ToArray(), string.IsNullOrEmpty(config.Password), config.Password)];
        }

        public override SecureContainerConfiguration GetSecureContainerFromRawData(byte[] content, string password)
        {
            if (content == null || !content.AsSpan().StartsWith(ContainerMagic))
            {
                throw new InvalidDataException("Not a secure container.");
            }

            var zipData = Decrypt(content[ContainerMagic.Length..], string.IsNullOrEmpty(password), password);
            var config = new SecureContainerConfiguration { Password = password, ContainerItems = new List<SecureContainerItem>() };
            using var zip = new ZipArchive(new MemoryStream(zipData), ZipArchiveMode.Read);
            foreach (var entry in zip.Entries)
            {
                using var entryStream = entry.Open();
                using var itemContent = new MemoryStream();
                entryStream.CopyTo(itemContent);
                config.ContainerItems.Add(new SecureContainerItem
                {
                    ItemType = Enum.Parse<SecureContainerItemTypes>(entry.Name.Substring(entry.Name.IndexOf('.') + 1)),
                    ItemContent = itemContent.ToArray()
                });
            }

            return config;
        }
    }

    /// <summary>
    /// The legacy security interface (encryption mode 0): the same format with the older key
    /// derivation, PBKDF2 over SHA-1 with fewer iterations.
    /// </summary>
    public class RoyalSecurityInterfaceLegacy : RoyalSecurityInterface
    {
        protected override HashAlgorithmName KeyHashAlgorithm => HashAlgorithmName.SHA1;

        protected override int KeyIterations => 1000;
    }
}
