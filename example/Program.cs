using TaltaBex;

// A caller's view: one store, a document with a folder, a credential and an RDP connection that
// uses the credential, then the tree with paths, the connection's properties, the credential it
// resolves to and a command line with its tokens resolved.
var store = new RoyalStore(new RoyalFileOperationsProviderDotNet());
var document = store.CreateNewDallaRex("Example");

var folder = (RoyalFolder)store.CreateNewRoyalObjectByName(RoyalFolder.ObjectTypeName);
folder.Name = "Servers";
document.Add(folder, Guid.Empty);

var credential = (RoyalCredential)store.CreateNewRoyalObjectByName(RoyalCredential.ObjectTypeName);
credential.Name = "Admin";
credential.UserName = @"CORP\admin";
folder.Add(credential, Guid.Empty);

var connection = (RoyalRDSConnection)store.CreateNewRoyalObjectByName(RoyalRDSConnection.ObjectTypeName);
connection.Name = "Web server";
connection.URI = "web01.corp.example";
connection.AssignObject(credential);
folder.Add(connection, credential.ID);

foreach (var royalObject in document.GetChildren(true))
{
    Console.WriteLine($"{royalObject.GetPath("/")} [{royalObject.ObjectTypeShort}]");
}

foreach (var name in new[] { "URI", "CredentialMode", "CredentialId", "PositionNr" })
{
    Console.WriteLine($"{name} = {connection.GetPropertyValueByName(name)}");
}

// The credential the connection resolves to, and a command line with its tokens resolved.
var effective = connection.GetEffectiveCredential();
Console.WriteLine($"Effective credential: {effective.Username} ({store.GetObjectByID(effective.CredentialID)?.Name})");
Console.WriteLine(store.ReplacementTokenResolver.ResolveTokens("mstsc /v:$URI$ /user:$EffectiveUsernameWithoutDomain$ /domain:$EffectiveUserdomain$", connection));
