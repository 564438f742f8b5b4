/*
 * Holds one static array of twelve property-name strings, each ending in Id or ID, readable
 * anywhere in the assembly because the class is internal.
 */
namespace TaltaBex
{
    internal static class RoyalIDPropertyNames
    {
        internal static string[] PropertyNames = new string[] { "PreConnectTaskId", "CredentialId", "PostDisconnectTaskId", "KeySequenceId", "RDSGatewayID", "ManagementEndpointID", "SecureGatewayID", "GatewayCredentialID",
                            "ProxyCredentialID", "RoyalServerCredentialID", "SecureGatewayCredentialID", "DependsOnSecureGatewayID" };
    }
}
