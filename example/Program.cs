using TaltaBex;

// A caller's view: one store, a document with a folder, a credential and an RDP connection that
// uses the credential, saved with a document password to the file named on the command line and
// opened again in a new store; then the tree with paths, the connection's properties, the
// decrypted password of its credential, the credential the connection resolves to and a command
// line with its tokens resolved.
if (args.Length != 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <file.rtsz>");
    return 1;
}

var store = new RoyalStore(new RoyalFileOperationsProviderDotNet());
var document = store.CreateNewDallaRex("Example");

var folder = (RoyalFolder)store.CreateNewRoyalObjectByName(RoyalFolder.ObjectTypeName);
folder.Name = "Servers";
document.Add(folder, Guid.Empty);

var credential = (RoyalCredential)store.CreateNewRoyalObjectByName(RoyalCredential.ObjectTypeName);
credential.Name = "Admin";
credential.UserName = @"CORP\admin";
folder.Add(credential, Guid.Empty);
credential.Password = "Adm1n-Pa55";

var connection = (RoyalRDSConnection)store.CreateNewRoyalObjectByName(RoyalRDSConnection.ObjectTypeName);
connection.Name = "Web server";
connection.URI = "web01.corp.example";
connection.AssignObject(credential);
folder.Add(connection, credential.ID);

document.Password = "document password";
document.ReEncryptPasswords();
document.ChangeEncryptionMode(DocumentEncryptionModes.Rtsz);
store.SaveDallaRex(document, args[0]);

var newStore = new RoyalStore(new RoyalFileOperationsProviderDotNet());
var opened = newStore.OpenDallaRex(args[0], "document password");
var openedConnection = (RoyalRDSConnection)newStore.GetObjectByID(connection.ID);

foreach (var royalObject in opened.GetChildren(true))
{
    Console.WriteLine($"{royalObject.GetPath("/")} [{royalObject.ObjectTypeShort}]");
}

foreach (var name in new[] { "URI", "CredentialMode", "CredentialId", "PositionNr" })
{
    Console.WriteLine($"{name} = {openedConnection.GetPropertyValueByName(name)}");
}

Console.WriteLine($"Password = {((RoyalCredential)newStore.GetObjectByID(openedConnection.CredentialId)).Password}");

var effective = openedConnection.GetEffectiveCredential();
Console.WriteLine($"Effective credential: {effective.Username} ({newStore.GetObjectByID(effective.CredentialID)?.Name})");
Console.WriteLine(newStore.ReplacementTokenResolver.ResolveTokens("mstsc /v:$URI$ /user:$EffectiveUsernameWithoutDomain$ /domain:$EffectiveUserdomain$", openedConnection));
return 0;
