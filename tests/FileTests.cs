/*
 * Tests the shared `File.Instance` store, which keeps settings in `config.json` in the current
 * directory. Dotted paths are written as nested objects with lower-cased levels, under a root key
 * for each game id ("talbetro-0" for id 0). The constructor and `Dispose` give each test an empty
 * temporary directory and put `game_id` back. `Stored` re-reads the file, so the assertions check
 * what was saved to disk.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Config
{
    /// <summary>
    /// Config.File works in the process's working directory, so these tests stay in one class and
    /// each runs in a temporary directory of its own.
    /// </summary>
    public class FileTests : IDisposable
    {
        /// <summary>
        /// This is captured when the field is initialised, before the constructor changes
        /// directory, so `Dispose` can return to it.
        /// </summary>
        private readonly string previousDirectory = Directory.GetCurrentDirectory();
        /// <summary>
        /// A random name means the directory holds no `config.json` until a test writes one.
        /// </summary>
        private readonly string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public FileTests()
        {
            Directory.CreateDirectory(directory);
            Directory.SetCurrentDirectory(directory);
        }

        public void Dispose()
        {
            // `Instance` outlives each test, and one test changes `game_id`, so this reset keeps
            // later tests under "talbetro-0".
            File.Instance.game_id = 0;
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(directory, true);
        }

        private static JToken Stored()
        {
            return JToken.Parse(System.IO.File.ReadAllText("config.json"));
        }

        [Fact]
        public void SetWritesLowerCasedLevelsUnderTheGameRoot()
        {
            File.Instance.Set("Window.Width", 800);

            // `DeepEquals` ignores key order and formatting, so only the stored structure is
            // compared.
            Assert.True(JToken.DeepEquals(JToken.Parse("{\"talbetro-0\": {\"window\": {\"width\": 800}}}"), Stored()));
        }

        [Fact]
        public void ValueOrGivesTheStoredValueOrStoresTheDefault()
        {
            // The stored null is treated like a missing value, so `ValueOr` replaces it with 720.
            System.IO.File.WriteAllText("config.json", "{\"talbetro-0\": {\"window\": {\"width\": 800, \"height\": null}}}");

            Assert.Equal(800, File.Instance.Get("Window.Width").ValueOr(1280));
            Assert.Equal(720, File.Instance.Get("Window.Height").ValueOr(720));
            // With no "settings" object at all, reading the default creates both levels.
            Assert.Equal("eng", File.Instance.Get("Settings.Language").ValueOr("eng"));

            var stored = Stored()["talbetro-0"];
            Assert.Equal(720, (int)stored["window"]["height"]);
            Assert.Equal("eng", (string)stored["settings"]["language"]);
        }

        [Fact]
        public void EachGameIdKeepsItsOwnSettings()
        {
            File.Instance.Set("Settings.Language", "rus");
            // Switching the id between calls sends the second `Set` to a different root.
            File.Instance.game_id = 2;
            File.Instance.Set("Settings.Language", "thai");

            Assert.Equal(2, File.Instance.Id());
            Assert.Equal("thai", File.Instance.Get("Settings.Language").ValueOr("eng"));
            File.Instance.game_id = 3;
            Assert.Equal("eng", File.Instance.Get("Settings.Language").ValueOr("eng"));
            // The value saved under id 0 keeps "rus", so writing under id 2 left it alone.
            Assert.Equal("rus", (string)Stored()["talbetro-0"]["settings"]["language"]);
        }

        [Fact]
        public void ARootThatIsNotAnObjectFailsToLoad()
        {
            System.IO.File.WriteAllText("config.json", "[]");

            // The file is read on `Get`, and an array root throws here.
            Assert.Throws<InvalidCastException>(() => File.Instance.Get("Window.Width"));
        }

        [Fact]
        public void SetReplacesAValueStandingWhereAnObjectIsNeeded()
        {
            System.IO.File.WriteAllText("config.json", "{\"talbetro-0\": {\"window\": 5}}");

            // The number 5 at "window" gives way to an object holding width.
            File.Instance.Set("Window.Width", 800);

            Assert.True(JToken.DeepEquals(JToken.Parse("{\"talbetro-0\": {\"window\": {\"width\": 800}}}"), Stored()));
        }
    }
}
