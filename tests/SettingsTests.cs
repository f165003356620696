/*
 * Tests the settings store and the object file beneath it. Each test gets a fresh temp directory,
 * created in the constructor and deleted with its contents in Dispose; xUnit builds a new instance
 * for every test. The tests cover the defaults written when no file exists, a save-and-load round
 * trip, and refusal of a file that holds another type.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Layered;
using Xunit;

namespace Layered.Tests
{
    public class SettingsTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public SettingsTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LoadWithNoFileWritesTheDefaults()
        {
            // The file name is set before Load, so every read and write stays in the temp
            // directory.
            var ini = new iniFile { iniFileName = Path.Combine(dir, "setting.ini") };
            ini.Load();

            // Loading with no file creates the file as well as filling in the defaults.
            Assert.True(File.Exists(ini.iniFileName));
            Assert.Equal(10, ini.position_x);
            Assert.Equal(20, ini.position_y);
            Assert.Equal(50, ini.FontSize);
            Assert.Equal(50, ini.FontName.Size);
            Assert.Equal(Color.White.ToArgb(), ini.MojiColor.ToArgb());
            Assert.Equal(Color.Black.ToArgb(), ini.FutiColor.ToArgb());
        }

        [Fact]
        public void SaveThenLoadGivesBackTheSettings()
        {
            var ini = new iniFile
            {
                iniFileName = Path.Combine(dir, "setting.ini"),
                position_x = 30, position_y = 40, FontSize = 12,
                FontName = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold),
                MojiColor = Color.Red, FutiColor = Color.FromArgb(200, 1, 2, 3)
            };
            ini.Save();

            var loaded = new iniFile { iniFileName = ini.iniFileName };
            loaded.Load();

            Assert.Equal(30, loaded.position_x);
            Assert.Equal(40, loaded.position_y);
            Assert.Equal(12, loaded.FontSize);
            // These colors are compared as Color values, not ARGB, so the loaded ones must match
            // Color.Red's named state as well.
            Assert.Equal(ini.FontName, loaded.FontName);
            Assert.Equal(Color.Red, loaded.MojiColor);
            Assert.Equal(Color.FromArgb(200, 1, 2, 3), loaded.FutiColor);
        }

        [Fact]
        public void LoadOfAnotherTypeIsRefused()
        {
            var ini = new iniFile { iniFileName = Path.Combine(dir, "setting.ini") };
            // A Version is written where a settings object is expected, and Load must throw
            // SerializationException instead of accepting it.
            iniObjectFile.SaveToBinaryFile(new Version(1, 2), ini.iniFileName);

            Assert.Throws<SerializationException>(() => ini.Load());
        }

        [Fact]
        public void ObjectFileSavesAndLoadsAnObject()
        {
            var file = new iniObjectFile(Path.Combine(dir, "object.ini"));
            Assert.False(file.IsThereFile());

            file.ClassObject = new Version(1, 2, 3);
            file.Save();
            Assert.True(file.IsThereFile());

            // The same file loads when ClassObject is a Version and is refused when ClassObject is
            // a string.
            Assert.Equal(new Version(1, 2, 3), new iniObjectFile(file.iniFileName) { ClassObject = new Version() }.Load());
            Assert.Throws<SerializationException>(() => new iniObjectFile(file.iniFileName) { ClassObject = "" }.Load());
        }
    }
}
