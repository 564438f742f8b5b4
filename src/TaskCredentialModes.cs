namespace TaltaBex
{
	/// <summary>
	/// Credential modes of tasks, numbered as RoyalBase.GetEffectiveCredential switches on them:
	/// command tasks use 3 and 4, key sequence tasks 2 and 3.
	/// </summary>
	public enum TaskCredentialModes
	{
		TypeCredential = 2,
		UseCredentialObject = 3,
		TypeCredentialByName = 3,
		UseCredentialObjectByName = 4
	}
}
