/*
 * Exercises the property layer of store objects with xUnit facts. It covers getting and setting
 * properties by name, modification tracking that reaches up to the document, values taken from a
 * parent folder, and a temporary preview mode that is rolled back. It also covers
 * platform-dependent defaults, round trips through KeyValueStringConverter, and splitting a key
 * sequence into strokes. Each fact builds its own store through the StoreTests helpers, so no
 * store state passes between facts.
 */
using CytaTro.Document.DallaRex.Utils;
using TaltaBex;
using TaltaBex.Utils;
using Xunit;

namespace TaltaBex.Tests
{
    public class PropertyTests
    {
        [Fact]
        public void ReadsWritesInheritsTracksAndPreviewsProperties()
        {
            var store = StoreTests.NewStore();
            var document = store.CreateNewDallaRex();
            var folder = StoreTests.Add<RoyalFolder>(store, document, RoyalFolder.ObjectTypeName, "Folder");
            var connection = StoreTests.Add<RoyalRDSConnection>(store, folder, RoyalRDSConnection.ObjectTypeName, "Server");
            // Marking the document as saved clears its modified flag, so the later IsModified
            // checks see only the changes this test makes.
            document.UpdateSavedToDiskStatus();
            Assert.False(document.IsModified());

            Assert.True(connection.SetPropertyValueByName("Description", "a server"));
            Assert.Equal("a server", connection.Description);
            Assert.Equal("a server", connection.GetPropertyValueByName("Description"));
            // An unknown property name is reported by a false return, not an exception.
            Assert.False(connection.SetPropertyValueByName("NoSuchProperty", "x"));
            Assert.True(connection.IsModified());
            // A change on the connection is expected to show on the owning document too.
            Assert.True(document.IsModified());
            connection.Description = string.Empty;
            // Putting the value back to empty makes the connection unmodified again, so
            // modification is expected to follow the value compared with the saved state, not the
            // fact that a write happened.
            Assert.False(connection.IsModified());

            folder.Notes = "from the folder";
            // With NotesFromParent on, Notes reads the folder's value instead of the connection's
            // own.
            connection.NotesFromParent = true;
            Assert.Equal("from the folder", connection.Notes);

            // Changes made between BeginTemporaryMode and EndTemporaryMode are visible while the
            // mode lasts and are undone when it ends, which the restored name Server confirms.
            connection.BeginTemporaryMode(true);
            connection.Name = "Preview";
            Assert.Equal("Preview", connection.Name);
            connection.EndTemporaryMode(true);
            Assert.Equal("Server", connection.Name);
        }

        [Fact]
        public void TurningOffFromParentGivesTheOwnValueAgain()
        {
            var store = StoreTests.NewStore();
            var folder = StoreTests.Add<RoyalFolder>(store, store.CreateNewDallaRex(), RoyalFolder.ObjectTypeName, "Folder");
            var connection = StoreTests.Add<RoyalRDSConnection>(store, folder, RoyalRDSConnection.ObjectTypeName, "Server");
            folder.Notes = "rack 5";
            connection.Notes = "own notes";

            connection.NotesFromParent = true;
            Assert.Equal("rack 5", connection.Notes);
            // The own notes set before inheriting was switched on are kept underneath, so turning
            // the flag off brings them back.
            connection.NotesFromParent = false;
            Assert.Equal("own notes", connection.Notes);
        }

        [Fact]
        public void PlatformPicksTheDefault()
        {
            var store = StoreTests.NewStore();
            store.Platform = Platforms.Windows;
            // On Windows the default resolves to LastDocumentUsed. Reinitialize resets the
            // property so that the next read picks its default again for OSX instead of keeping
            // the Windows value.
            Assert.Equal((int)RoyalStore.AutoStartDocumentMode.LastDocumentUsed, store.Options.AutoStartDocumentMode);
            store.Options.Reinitialize(store.Options.RegisteredProperties["AutoStartDocumentMode"]);
            store.Platform = Platforms.OSX;
            Assert.Equal((int)RoyalStore.AutoStartDocumentMode.LastSessionFiles, store.Options.AutoStartDocumentMode);
        }

        [Fact]
        public void ConvertsValuesToAndFromTheirStoredStrings()
        {
            var sort = new RoyalStore.SortArgument { SortCriteria1 = RoyalStore.SortCriteria.Name, SortDirection1 = RoyalStore.SortDirection.Descending, ApplyToSubfolders = true };
            var id = Guid.NewGuid();
            var date = new DateTime(2024, 2, 29, 13, 5, 7, 123);

            Assert.Equal(sort, KeyValueStringConverter.StringToObject<RoyalStore.SortArgument>(KeyValueStringConverter.ObjectToString(sort, typeof(RoyalStore.SortArgument))));
            // An empty string converts to the default SortArgument rather than failing.
            Assert.Equal(default(RoyalStore.SortArgument), KeyValueStringConverter.StringToObject<RoyalStore.SortArgument>(string.Empty));
            Assert.True(KeyValueStringConverter.StringToObject<bool>(KeyValueStringConverter.ObjectToString(true, typeof(bool))));
            Assert.Equal(42, KeyValueStringConverter.StringToObject<int>(KeyValueStringConverter.ObjectToString(42, typeof(int))));
            Assert.Equal(id, KeyValueStringConverter.StringToObject<Guid>(KeyValueStringConverter.ObjectToString(id, typeof(Guid))));
            Assert.Equal(date, KeyValueStringConverter.StringToObject<DateTime>(KeyValueStringConverter.ObjectToString(date, typeof(DateTime))));
            // Array encoding must survive a semicolon inside an element and an empty element,
            // keeping all three entries in order.
            Assert.Equal(new[] { "a;b", "", "c" }, KeyValueStringConverter.DecodeStringToStringArray(KeyValueStringConverter.EncodeStringArrayToString(new[] { "a;b", "", "c" })));
            Assert.Empty(KeyValueStringConverter.StringToObject<string[]>(KeyValueStringConverter.ObjectToString(new string[0], typeof(string[]))));
            Assert.Empty(KeyValueStringConverter.StringToObject<byte[]>(KeyValueStringConverter.ObjectToString(new byte[0], typeof(byte[]))));
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // The float is written under a culture that uses a comma as decimal separator and read
            // back under the original culture, which checks that the stored form does not depend
            // on the current culture.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("sv-SE");
            var stored = KeyValueStringConverter.ObjectToString(1.5f, typeof(float));
            System.Globalization.CultureInfo.CurrentCulture = culture;
            Assert.Equal(1.5f, KeyValueStringConverter.StringToObject<float>(stored));
        }

        [Fact]
        public void ParsesKeySequences()
        {
            // The text is expected to give five strokes: the text ab, a press of Enter, a 500
            // wait, the text cd, and a final Press stroke from the trailing line break.
            var strokes = new RoyalKeyStrokeManager("ab{ENTER}{WAIT:500}cd\r\n").KeyStrokes;

            Assert.Equal(new[] { RoyalKeyStroke.KeyStrokeTypes.String, RoyalKeyStroke.KeyStrokeTypes.Press, RoyalKeyStroke.KeyStrokeTypes.Wait, RoyalKeyStroke.KeyStrokeTypes.String, RoyalKeyStroke.KeyStrokeTypes.Press }, strokes.Select(s => s.StrokeType));
            Assert.Equal("ab", strokes[0].RawValue);
            Assert.Equal(RoyalKeyStroke.KeyStrokeKeys.Enter, strokes[1].Key);
            Assert.Equal(500, strokes[2].WaitDuration);
            Assert.Equal("cd", strokes[3].RawValue);
        }
    }
}
