/*
 * Tests the JSON-backed settings. SettingsSingleton clears the static instance before initializing
 * again, so each test can load its own file in a new temp directory. A new file is written with
 * the defaults, and saved values come back on reload. The proxy password appears on disk only as
 * an encrypted field. Test parallelization is off for the whole assembly, so tests that reset
 * these shared statics run one at a time.
 */
using System.IO;
using Fennedor.Windows;
using Newtonsoft.Json.Linq;
using Solterix.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fennedor.Windows.Tests
{
    /// <summary>
    /// Lets a test load the settings file again: the singleton allows Initialize only once.
    /// </summary>
    public class SettingsSingleton : Singleton<Settings>
    {
        public static Settings Load(string filename)
        {
            // Clearing the inherited static field lets Initialize run again and fill it from
            // filename; the method returns that new instance.
            instance = null;
            JsonConfigSingleton<Settings>.Initialize(filename);
            return instance;
        }
    }

    public class SettingsTests
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "settings.json");

        public SettingsTests()
        {
            // Each test gets its own random directory, created before the settings file is written
            // into it.
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
        }

        [Fact]
        public void NewFileGetsTheDefaults()
        {
            var settings = SettingsSingleton.Load(_file);

            var json = JObject.Parse(File.ReadAllText(_file));
            Assert.True((bool)json["CheckForUpdateOnStart"]);
            Assert.Equal("Production", (string)json["Environment"]);
            Assert.Equal("", (string)json["Language"]);
            Assert.Equal(HttpProxySettingsType.SystemDefault, settings.HTTPProxy.Type);
            Assert.Equal("https://api.mailvault.example/api/fennedor", settings.ServiceUrl);
        }

        [Fact]
        public void SavedFileLoadsAgainWithTheProxyPasswordOnlyEncryptedOnDisk()
        {
            var settings = SettingsSingleton.Load(_file);
            settings.UpdateChannel = UpdateChannel.Beta;
            // QA changes the derived ServiceDomain, which is checked after the reload.
            settings.Environment = "QA";
            settings.HTTPProxy.Type = HttpProxySettingsType.CustomProxy;
            settings.HTTPProxy.Password = "proxy-secret";
            settings.Save();

            var text = File.ReadAllText(_file);
            // The plain password must not appear anywhere in the saved text, while
            // EncryptedPassword must be non-empty.
            Assert.DoesNotContain("proxy-secret", text);
            Assert.False(string.IsNullOrEmpty((string)JObject.Parse(text)["HTTPProxy"]["EncryptedPassword"]));

            var loaded = SettingsSingleton.Load(_file);
            Assert.Equal(UpdateChannel.Beta, loaded.UpdateChannel);
            Assert.Equal(HttpProxySettingsType.CustomProxy, loaded.HTTPProxy.Type);
            Assert.Equal("proxy-secret", loaded.HTTPProxy.Password);
            Assert.Equal("smtp.qa.mailvault.example", loaded.ServiceDomain);
        }
    }
}
