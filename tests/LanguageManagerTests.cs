/*
 * Checks `LanguageManager`: a new instance takes its language code from
 * `CultureInfo.CurrentCulture`, the indexer finds texts in the current language, and setting
 * `CurrentLanguage` normalises the code given.
 */
using System.Globalization;
using Xunit;

namespace Language
{
    public class LanguageManagerTests
    {
        /// <summary>
        /// "pt-PT" gives "eng" but "pt-BR" gives "por", so the region decides and not the language
        /// alone.
        /// </summary>
        [Theory]
        [InlineData("pt-BR", "por")]
        [InlineData("en-US", "eng")]
        [InlineData("vi-VN", "viet")]
        [InlineData("es-ES", "spn")]
        [InlineData("ru-RU", "rus")]
        [InlineData("th-TH", "thai")]
        [InlineData("pt-PT", "eng")]
        public void TheFirstLanguageComesFromTheSystemCulture(string culture, string language)
        {
            // `CurrentCulture` belongs to the running thread, so it is restored in finally even
            // when the assertion fails.
            var previous = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo(culture);

                Assert.Equal(language, new LanguageManager().CurrentLanguage);
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }

        [Fact]
        public void TextsAreLookedUpInTheCurrentLanguage()
        {
            var manager = new LanguageManager { CurrentLanguage = "por" };

            Assert.Equal("JOGAR", manager["PlayGameTitle"]);
            // An unknown key gives "Undefined" rather than throwing.
            Assert.Equal("Undefined", manager["NoSuchKey"]);
        }

        /// <summary>
        /// " RUS " is trimmed and lower-cased, and an unknown code or null falls back to "eng".
        /// </summary>
        [Theory]
        [InlineData(" RUS ", "rus", "ИГРАТЬ")]
        [InlineData("de", "eng", "PLAY")]
        [InlineData(null, "eng", "PLAY")]
        public void SettingTheLanguageNormalizesTheCode(string code, string language, string play)
        {
            var manager = new LanguageManager { CurrentLanguage = code };

            Assert.Equal(language, manager.CurrentLanguage);
            Assert.Equal(play, manager["PlayGameTitle"]);
        }
    }
}
