/*
 * Declares the cryptographic operations: encrypting and decrypting strings or byte arrays with
 * either a static key or a password, testing whether a password decrypts a value, hashing
 * passwords and verifying them against a hash or a DallaRex document, packing and unpacking secure
 * containers, and reading a document's first encrypted value.
 */
using System.Security.Cryptography;

namespace TaltaBex
{
	public interface IRoyalSecurityInterface
	{
		string Encrypt (string decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);
		byte[] Encrypt (byte[] decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);
		string Decrypt (string encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);
		byte[] Decrypt (byte[] encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);
		bool TryDecrypt (string encryptedValue, string password);
		bool TryDecrypt (byte[] encryptedValue, string password);

		string GetPasswordHash (string password, string hash = "");
		bool VerifyPassword (DallaRex document, string password);
		bool VerifyPassword (string documentPasswordHash, string password);

		byte[] GetSecureContainerContent(SecureContainerConfiguration config);
		SecureContainerConfiguration GetSecureContainerFromRawData(byte[] content, string password);

		string GetFirstEncryptedValue(DallaRex document);
		string GetFirstEncryptedValue(DallaRex document, bool ignoreCustomProperties);
	}
}
