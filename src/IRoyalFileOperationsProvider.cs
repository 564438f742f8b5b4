using System;

namespace TaltaBex
{
	/// <summary>
	/// File access supplied by the host platform, so the library itself reads and writes through
	/// this contract.
	/// </summary>
	public interface IRoyalFileOperationsProvider
	{
		bool FileExists(string filePath);
		byte[] ReadFile(string filePath);
		void WriteFile(string filePath, byte[] fileContent);

		/// <summary>
		/// Exceptions are created by the provider so each platform can return its own
		/// file-not-found type; callers throw the returned object themselves.
		/// </summary>
		Exception CreateFileNotFoundException();

		/// <summary>
		/// Creates the file not found exception.
		/// </summary>
		/// <returns>The file not found exception.</returns>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		Exception CreateFileNotFoundException(string message);

		/// <summary>
		/// Creates the file not found exception.
		/// </summary>
		/// <returns>The file not found exception.</returns>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception. If the @innerException
		/// parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		Exception CreateFileNotFoundException(string message, Exception innerException);

		/// <summary>
		/// Creates the file not found exception.
		/// </summary>
		/// <returns>The file not found exception.</returns>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="filePath">The file path that discribes the file that was not found.</param>
		Exception CreateFileNotFoundException(string message, string filePath);

		/// <summary>
		/// Creates the file not found exception.
		/// </summary>
		/// <returns>The file not found exception.</returns>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="filePath">The file path that discribes the file that was not found.</param>
		/// <param name="innerException">The exception that is the cause of the current exception. If the @innerException
		/// parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		Exception CreateFileNotFoundException(string message, string filePath, Exception innerException);
	}

}
