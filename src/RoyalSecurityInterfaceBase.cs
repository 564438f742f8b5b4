using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TaltaBex
{
    /// <summary>
    /// Represents a base class for concrete interfaces that perform encryption/decryption.
    /// </summary>
    public abstract class RoyalSecurityInterfaceBase : IRoyalSecurityInterface
    {

        /// <summary>
        /// Provides symmetric encryption of the specified clear text. The encrypted data is not tied to a specific machine.
        /// </summary>
        /// <param name="decryptedValue"></param>
        /// <param name="useStaticKey">If true, will use the static encryption key (normal). If false, will use the password as the key.</param>
        /// <param name="passwordOrEmptyForStaticKey"></param>
        /// <returns></returns>
        /// <example>Encrypt(clearText); Encrypt((byte[])someArray);</example>
        public abstract string Encrypt(string decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);

        /// <summary>
        /// Provides symmetric encryption of the clear text bytes. The encrypted data is not tied to a specific machine.
        /// </summary>
        /// <param name="decryptedValue"></param>
        /// <param name="useStaticKey">If true, will use the static encryption key (normal). If false, will use the password as the key.</param>
        /// <param name="passwordOrEmptyForStaticKey"></param>
        /// <returns></returns>
        /// <example>Encrypt(Encoding.UTF8.GetBytes("some string to encrypt")); Encrypt((byte[])someArray);</example>
        public abstract byte[] Encrypt(byte[] decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);

        /// <summary>
        /// Provides symmetric decryption of the specified cipher text. The encrypted data is not tied to a specific machine.
        /// </summary>
        /// <param name="encryptedValue">The cipher text to decrypt. This is the output from <see cref="Encrypt(string,bool,string)"/>.</param>
        /// <param name="useStaticKey">If true, will use the static encryption key (normal). If false, will use the password as the key.</param>
        /// <param name="passwordOrEmptyForStaticKey"></param>
        /// <returns></returns>
        /// <example>Decrypt((string) someValue); Use <see cref="IRoyalSecurityInterface.TryDecrypt(string, string)"/> if you aren't sure if the somevalue is encrypted.</example>
        /// <exception cref="CryptographicException">If the encryption/decryption fails</exception>
        public abstract string Decrypt(string encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);

        /// <summary>
        /// Provides symmetric decryption of the specified cipher text. The encrypted data is not tied to a specific machine.
        /// </summary>
        /// <param name="encryptedValue">The cipher text to decrypt. This is the output from <see cref="Encrypt(string,bool,string)"/>.</param>
        /// <param name="useStaticKey">If true, will use the static encryption key (normal). If false, will use the password as the key.</param>
        /// <param name="passwordOrEmptyForStaticKey"></param>
        /// <returns></returns>
        /// <example>Decrypt((byte[]) someValue); Use <see cref="IRoyalSecurityInterface.TryDecrypt(byte[], string)"/> if you aren't sure if the somevalue is encrypted.</example>
        /// <exception cref="CryptographicException">If the encryption/decryption fails</exception>
        public abstract byte[] Decrypt(byte[] encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);

        /// <summary>
        /// Gets the password hash.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="hash">The hash.</param>
        /// <returns></returns>
        public abstract string GetPasswordHash(string password, string hash = "");

        public abstract bool VerifyPassword(string documentPasswordHash, string password);

        public abstract byte[] GetSecureContainerContent(SecureContainerConfiguration config);

        public abstract SecureContainerConfiguration GetSecureContainerFromRawData(byte[] content, string password);

        /// <summary>
        /// Verifies a password against a document. This will check all <see cref="PropertyInfo"/>
        /// in the document that contain passwords. 
        /// </summary>
        /// <param name="document"></param>
        /// <param name="password"></param>
        /// <returns>True if the password is verified, false otherwise</returns>
        public virtual bool VerifyPassword(DallaRex document, String password)
        {
            // Hash with the default empty hash argument, so the comparison below only matches when
            // GetPasswordHash is deterministic for that argument.
            string passwordHash = GetPasswordHash(password);
            // An empty result means nothing is encrypted, and TryDecrypt then reports success for
            // any password whose hash matches.
            string encVal = GetFirstEncryptedValue(document);
            bool verified = false;
            // Decryption is tried when the stored hash matches, or when it does not match but there
            // is an encrypted value and a password to test it against.
            if (document.PasswordHash == passwordHash || (!string.IsNullOrWhiteSpace(encVal) && !string.IsNullOrEmpty(password)))
            {
                verified = TryDecrypt(encVal, password);
            }
            // a false positive for this condition will result in a
            // permanent change to the document ... assuming the
            // TryDecrypt is as accurate as expected ... putting a
            // high level of confidence in this line setting the PasswordHash
            // of the document for mal-formed documents
            if (verified && document.PasswordHash != passwordHash)
            {
                document.PasswordHash = passwordHash;
            }
            return verified;
        }

        /// <summary>
        /// Includes CustomProperties; use the two-argument overload to skip them.
        /// </summary>
        public virtual string GetFirstEncryptedValue(DallaRex document)
        {
            return GetFirstEncryptedValue(document, false);
        }

        /// <summary>
        /// Gets the first encrypted password value that is set on an object of the document.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="ignoreCustomProperties">if true and the property name is "CustomProperties" then skip</param>
        /// <returns></returns>
        public virtual string GetFirstEncryptedValue(DallaRex document, bool ignoreCustomProperties)
        {
            string encVal = string.Empty;
            // Trashcan objects are excluded, so a value held only by a deleted object is never
            // used for verification.
            List<RoyalBase> objs = document.GetChildren(true, ObjectScopes.ExcludeTrashcan).ToList();
            foreach (RoyalBase obj in objs)
            {
                List<PropertyInfo> propInfos = obj.GetAllPasswordPropertyNamesUnsorted().ToList();
                foreach (PropertyInfo prop in propInfos)
                {
                    // CustomProperties can contain a value like ConnectWise^MyPassword
                    //     The password for ConnectWise is MyPassword and is encrypted
                    //     In 13.1.2019, this was causing issue for re-encrypting the Master database
                    if (ignoreCustomProperties)
                    {
                        if (prop.Name == "CustomProperties")
                            continue;
                    }

                    // make sure the value is set and it's not inherited from the parent
                    // for those that allow inheritance
                    if (obj.KeyValueStoreContainsKey(prop.Name) &&
                        obj.RegisteredPasswordProperties.ContainsKey(prop.Name) &&
                        !obj.PropertyInheritsFromParent(obj.RegisteredPasswordProperties[prop.Name]) &&
                        obj.KeyValueStoreGet(prop.Name).Length > 0)
                    {
                        encVal = obj.KeyValueStoreGet(prop.Name);
                    }
                    // Stop at the first non-blank value; both loops break so only one value is
                    // returned, or empty when none exists.
                    if (!string.IsNullOrWhiteSpace(encVal))
                        break;
                }
                if (!string.IsNullOrWhiteSpace(encVal))
                    break;
            }
            return encVal;
        }

        
        /// <summary>
        /// Tries to decrypt a value.
        /// </summary>
        /// <param name="encryptedValue"></param>
        /// <param name="password"></param>
        /// <returns>True if successful, false otherwise.</returns>
        public virtual bool TryDecrypt(string encryptedValue, string password)
        {
            // null or empty values pass decryption because there is nothing to decryptrather than
            // just return true, we want to check to ensure a proper password is entered for the document
            // with mal-formed documents (in which decrypting empty values can return false)
            if (string.IsNullOrWhiteSpace(encryptedValue))
                return true;

            // empty passwords pass decryption because there is nothing to decrypt rather than
            // just return true, we want to check to ensure a proper password is entered for the document
            // with mal-formed documents (in which decrypting empty values can return true)
            if (string.IsNullOrEmpty(password))
                return true;

            // Decrypt always runs in password mode (useStaticKey false); success is judged only by
            // whether it throws, and the result is discarded.
            try
            {
                // test a field from the document
                Decrypt(encryptedValue, false, password);
            }
            catch 
            {
                // Any exception type, not only CryptographicException, counts as a wrong password.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tries to decrypt a value.
        /// </summary>
        /// <param name="encryptedValue"></param>
        /// <param name="password"></param>
        /// <returns>True if successful, false otherwise.</returns>
        public virtual bool TryDecrypt(byte[] encryptedValue, string password)
        {
            // null or empty values pass decryption because there is nothing to decrypt rather than
            // just return true, we want to check to ensure a proper password is entered for the document
            // with mal-formed documents (in which decrypting empty values can return false)
            if (encryptedValue == null || encryptedValue.Length == 0)
                return true;

            // empty passwords pass decryption because there is nothing to decrypt rather than
            // just return true, we want to check to ensure a proper password is entered for the document
            // with mal-formed documents (in which decrypting empty values can return true)
            if (string.IsNullOrEmpty(password))
                return true;

            // Same rules as the string overload: null or empty bytes and empty password pass, any
            // exception fails.
            try
            {
                Decrypt(encryptedValue, false, password);
            }
            catch 
            {
                return false;
            }
            return true;
        }
    }
}
