/*
 * Tests reading and writing INI files through InitializationFile. One object writes values of many
 * types and a second object, opened on the same path, reads them. Missing or unparsable values
 * fall back to caller defaults, and deleting entries keeps comment lines. Each test uses its own
 * temporary file named with a GUID, deleted when xUnit disposes the class instance after the test.
 */
using System;
using System.Drawing;
using System.IO;
using Rage;
using Xunit;

namespace RagePluginHook.Tests
{
    public class InitializationFileTests : IDisposable
    {
        private readonly string _Path = Path.Combine(Path.GetTempPath(), "ini-" + Guid.NewGuid().ToString("N") + ".ini");

        public void Dispose() => File.Delete(_Path);

        [Fact]
        public void EachTypeRoundTripsThroughTheFileAndASecondObjectSeesTheWrites()
        {
            // Create runs before any write. The separate reader below shows the writes reached the
            // file itself, since it shares nothing with this object but the path.
            var writer = new InitializationFile(_Path);
            writer.Create();
            writer.Write("Settings", "Name", "a name with spaces");
            writer.Write("Settings", "Count", 42);
            writer.Write("Settings", "Speed", 12.5f);
            writer.Write("Settings", "Enabled", true);
            writer.Write("Settings", "Weather", WeatherType.Rain);
            writer.Write("Settings", "Tint", Color.FromArgb(128, 10, 20, 30));
            // A named color must read back equal to Color.Red. A System.Drawing Color compares its
            // known-color state too, so the same ARGB alone would not be equal.
            writer.Write("Settings", "Named", Color.Red);
            writer.Write("Spawn", "Position", new Vector3(1.5f, -2.25f, 3f));
            writer.Write("Spawn", "Rotation", new Rotator(10f, 20f, 30f));
            writer.Write("Spawn", "Money", 1234.5m);

            var reader = new InitializationFile(_Path);
            Assert.Equal("a name with spaces", reader.ReadString("Settings", "Name"));
            Assert.Equal(42, reader.ReadInt32("Settings", "Count"));
            Assert.Equal(12.5f, reader.ReadSingle("Settings", "Speed"));
            Assert.True(reader.ReadBoolean("Settings", "Enabled"));
            Assert.Equal(WeatherType.Rain, reader.ReadEnum("Settings", "Weather", WeatherType.Clear));
            Assert.Equal(Color.FromArgb(128, 10, 20, 30), reader.ReadColor("Settings", "Tint", Color.Black));
            Assert.Equal(Color.Red, reader.ReadColor("Settings", "Named", Color.Black));
            Assert.Equal(new Vector3(1.5f, -2.25f, 3f), reader.ReadVector3("Spawn", "Position", Vector3.Zero));
            Assert.Equal(new Rotator(10f, 20f, 30f), reader.ReadRotator("Spawn", "Rotation", Rotator.Zero));
            Assert.Equal(1234.5m, reader.Read<decimal>("Spawn", "Money", 0m));
            // Section names come back in the order they were first written.
            Assert.Equal(new[] { "Settings", "Spawn" }, reader.GetSectionNames());
        }

        [Fact]
        public void AMissingKeyOrTextThatDoesNotParseGivesTheDefault()
        {
            // Each value is present but unusable: text for an integer, a non-number in one vector
            // component, and 300, beyond a byte's 0 to 255.
            File.WriteAllLines(_Path, new[] { "[Settings]", "Count=many", "Position=X:1 Y:oops Z:3", "Byte=300" });
            var file = new InitializationFile(_Path);

            Assert.Equal(7, file.ReadInt32("Settings", "Count", 7));
            Assert.Equal(7, file.ReadInt32("Settings", "Missing", 7));
            Assert.Equal(7, file.ReadInt32("No such section", "Count", 7));
            Assert.Equal(new Vector3(9f, 9f, 9f), file.ReadVector3("Settings", "Position", new Vector3(9f, 9f, 9f)));
            // 300 does not fit a byte, so the default 5 comes back rather than a wrapped value
            // such as 300 - 256 = 44.
            Assert.Equal((byte)5, file.ReadByte("Settings", "Byte", 5));
        }

        [Fact]
        public void DeletingASectionAndAKeyKeepsTheRestAndTheComments()
        {
            // A leading comment, a blank line between sections and two sections let the test see
            // that deletions leave the untouched lines in place.
            File.WriteAllLines(_Path, new[] { "; my plugin's settings", "[Keep]", "A=1", "B=2", "", "[Drop]", "C=3" });
            var file = new InitializationFile(_Path);

            file.DeleteKey("Keep", "A");
            file.DeleteSection("Drop");

            Assert.False(file.DoesKeyExist("Keep", "A"));
            Assert.True(file.DoesKeyExist("Keep", "B"));
            Assert.False(file.DoesSectionExist("Drop"));
            Assert.Equal(new[] { "B" }, file.GetKeyNames("Keep"));
            // The comment is still the first line after both deletions have rewritten the file.
            Assert.Equal("; my plugin's settings", File.ReadAllLines(_Path)[0]);
        }
    }
}
