using System;
using Language;

namespace Example
{
    /// <summary>
    /// Does a launcher's part: stores the chosen language for a game instance in config.json in
    /// the working directory, reads the settings back and prints the texts in that language.
    /// Usage: dotnet run --project example -- [language code] [game id]
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            var config = Config.File.Instance;
            if (args.Length > 1)
            {
                config.game_id = int.Parse(args[1]);
            }
            if (args.Length > 0)
            {
                config.Set("Settings.Language", args[0]);
            }

            var language = LanguageManager.Instance;
            language.CurrentLanguage = config.Get("Settings.Language").ValueOr(language.CurrentLanguage);
            int width = config.Get("Window.Width").ValueOr(1280);

            Console.WriteLine("Language: " + language.CurrentLanguage);
            Console.WriteLine("Width: " + width);
            Console.WriteLine(language["Settings_Title"]);
            Console.WriteLine(language["Settings_Language_Label"]);
            Console.WriteLine(language["PlayGameTitle"]);
        }
    }
}
