namespace TaltaBex.Utils
{
	/// <summary>
	/// Refreshes one-time codes for a credential.
	/// </summary>
	public interface ITotpService
	{
		/// <summary>
		/// Requests a refreshed MFA code
		/// </summary>
		/// <remarks>
		/// If force is FALSE and the current MFA code has not expired the method will not fetch a new
		/// code and return immediately.
		/// </remarks>
		/// <param name="force">Forces the code to be refreshed</param>
		void RefreshMfaCode(CredentialInfo credentialInfo, bool force = false);
	}
}
