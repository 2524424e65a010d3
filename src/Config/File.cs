/*
 * Keeps settings in a JSON file, nested under a section named from game_id, behind one shared
 * instance that loads the file on first access. Every Set and Get reloads the whole file first,
 * and every write saves the whole document back, so edits made on disk between calls are kept.
 * Reads are a chain, Get(key).ValueOr(default): Get leaves the path and the token it found on the
 * instance, and ValueOr converts that token or stores the default.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Config
{
    class File
    {
        private JObject document;
        private JToken value;
        private string lastPath;
        private static File class_instance;
        /// <summary>
        /// A relative name, so it resolves against the process's current directory at each read or
        /// write.
        /// </summary>
        private static string ConfigFile()
        {
            return "config.json";
        }
        /// <summary>
        /// Part of every path that Path builds, so changing it moves all later reads and writes to
        /// another section of the same file.
        /// </summary>
        public int game_id = 0;
        private File() { }

        public static File Instance
        {
            get
            {
                if (class_instance == null)
                {
                    class_instance = new File();
                    class_instance.Load();
                }
                return class_instance;
            }
        }

        public int Id()
        {
            return game_id;
        }

        /// <summary>
        /// A missing file is created holding an empty object; otherwise the root is cast to
        /// JObject, which throws if the file's top level is not an object.
        /// </summary>
        public void Load()
        {
            var file = ConfigFile();
            if (!System.IO.File.Exists(file))
            {
                document = new JObject();
                Save();
            }
            else
            {
                using (var reader = System.IO.File.OpenText(file))
                using (var jsonReader = new JsonTextReader(reader))
                {
                    document = (JObject)JToken.ReadFrom(jsonReader);
                }
                if (document == null)
                {
                    document = new JObject();
                }
            }
        }

        /// <summary>
        /// Reloading first keeps keys written to disk since the last call; the value is converted
        /// with JToken.FromObject before the whole document is saved.
        /// </summary>
        public void Set<T>(string key, T value)
        {
            Load();
            var path = Path(key);
            SetValueAtPath(document, path, JToken.FromObject(value));
            Save();
        }

        /// <summary>
        /// Returns this so ValueOr can follow; value and lastPath stay on the shared instance until
        /// the next Get.
        /// </summary>
        public File Get(string key)
        {
            Load();
            lastPath = Path(key);
            value = GetValueAtPath(document, lastPath);
            return this;
        }

        /// <summary>
        /// A missing or JSON-null value is written at the path from the preceding Get and saved, so
        /// the default becomes the stored setting; clearing lastPath stops a repeated call from
        /// writing it again.
        /// </summary>
        public T ValueOr<T>(T defaultValue)
        {
            if (value == null || value.Type == JTokenType.Null)
            {
                if (!string.IsNullOrEmpty(lastPath))
                {
                    SetValueAtPath(document, lastPath, JToken.FromObject(defaultValue));
                    Save();
                }
                lastPath = string.Empty;
                return defaultValue;
            }
            else
            {
                lastPath = string.Empty;
                return value.ToObject<T>();
            }
        }

        private void Save()
        {
            var json = JsonConvert.SerializeObject(document, Formatting.Indented);
            System.IO.File.WriteAllText(ConfigFile(), json);
        }

        private string Path(string key)
        {
            // The key is lower-cased and dots become levels, e.g. game_id 2 and "Window.Width"
            // give "/talbetro-2/window/width".
            return "/talbetro-" + game_id + "/" + key.ToLower().Replace('.', '/');
        }

        /// <summary>
        /// For "/talbetro-0/window/width" the parts are talbetro-0, window and width: the first two
        /// become nested objects and width is the key that receives the value. A segment holding a
        /// non-object is replaced by a new empty object.
        /// </summary>
        private void SetValueAtPath(JObject obj, string path, JToken value)
        {
            var token = obj.SelectToken(path);
            if (token == null || token.Parent == null)
            {
                // Criar o caminho necessário, se não existir
                var parts = path.TrimStart('/').Split('/');
                var lastKey = parts.Last();
                var container = obj;

                foreach (var part in parts.Take(parts.Length - 1))
                {
                    var subObj = container[part] as JObject;
                    if (subObj == null)
                    {
                        subObj = new JObject();
                        container[part] = subObj;
                    }
                    container = subObj;
                }

                container[lastKey] = value;
            }
            else
            {
                token.Replace(value);
            }
        }

        private JToken GetValueAtPath(JObject obj, string path)
        {
            if (obj == null)
            {
                return null;
            }
            // "/talbetro-0/window/width" becomes "$.talbetro-0.window.width"; a path with no match
            // yields null, which ValueOr treats as missing.
            if (!path.StartsWith("$"))
            {
                // Normalize the path to use JPath if not starting with $
                path = "$." + path.TrimStart('/');
                path = path.Replace('/', '.');
            }
            return obj.SelectToken(path);
        }
    }
}
