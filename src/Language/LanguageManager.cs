/*
 * Serves translated interface text: a fixed table maps language codes to dictionaries of message
 * key and text, and the indexer returns the text for a key in the current language. It falls back
 * to English and then to the literal "Undefined". The shared Instance is built on first access;
 * its constructor picks the starting language from the current culture and only then fills the
 * table. Later changes go through the CurrentLanguage setter, which normalizes the value, so the
 * stored code is always a lower-case key of the table. Each lookup reads CurrentLanguage afresh,
 * so a switch applies from the next call on.
 */
using System.Collections.Generic;
using System.Globalization;
using System;

namespace Language
{
    /// <summary>
    /// Usable as the shared Instance or constructed directly; each object keeps its own current
    /// language and its own copy of the table.
    /// </summary>
    public class LanguageManager
    {
        /// <summary>
        /// Set once by the Instance getter and never cleared.
        /// </summary>
        private static LanguageManager instance;
        /// <summary>
        /// Outer keys are the lower-case codes from SupportedLanguageCodes and inner keys the
        /// message names; both use the default case-sensitive comparer, so lookups must use exactly
        /// these spellings.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> translations;

        /// <summary>
        /// Seven codes matched without regard to case, so "POR" or "Por" pass; a language added to
        /// the table must also be listed here, or NormalizeLanguage maps it to "eng" and it can
        /// never be selected.
        /// </summary>
        private static readonly HashSet<string> SupportedLanguageCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "eng", "por", "spn", "viet", "chs", "rus", "thai"
        };

        /// <summary>
        /// Maps any input to a code the table holds: null, empty or blank input and codes not in
        /// the set give "eng"; for example " Rus " is trimmed to "Rus", found, and returned as
        /// "rus".
        /// </summary>
        public static string NormalizeLanguage(string code)
        {
            // Checked before Trim so a null code never reaches it.
            if (string.IsNullOrWhiteSpace(code))
                return "eng";

            // The set does not ignore surrounding spaces, so trimming has to come before the
            // lookup.
            string t = code.Trim();
            // Lower-casing is needed because the translations dictionary is case-sensitive; the
            // invariant form keeps a code such as "THAI" from becoming a different spelling under
            // a culture with its own casing rules, such as Turkish.
            return SupportedLanguageCodes.Contains(t) ? t.ToLowerInvariant() : "eng";
        }

        /// <summary>
        /// Reading returns the stored code; assigning an unsupported or blank value does not throw
        /// but silently selects English.
        /// </summary>
        public string CurrentLanguage
        {
            get => currentLanguage;
            // Because every normalized code has a block in the table, the indexer's first
            // dictionary lookup always succeeds, and the English fallback only matters for keys
            // missing from that block.
            set => currentLanguage = NormalizeLanguage(value);
        }

        /// <summary>
        /// The constructor always overwrites this starting value; it writes the field directly, and
        /// each code it chooses is already supported.
        /// </summary>
        private string currentLanguage = "eng";

        /// <summary>
        /// Only the exact culture names below select a language, so regional variants such as pt-PT
        /// or es-MX and every Chinese culture start in English; "chs" can be reached only through
        /// the CurrentLanguage setter.
        /// </summary>
        public LanguageManager()
        {
            // Read once here; a later change of the thread's culture does not alter the language.
            CultureInfo currentCulture = CultureInfo.CurrentCulture;

            // Name has the language-region form and is compared without regard to case, so "PT-br"
            // also matches.
            if (currentCulture.Name.Equals("pt-BR", StringComparison.OrdinalIgnoreCase))
            {
                currentLanguage = "por";  // Brazilian Portuguese
            }
            else if (currentCulture.Name.Equals("en-US", StringComparison.OrdinalIgnoreCase))
            {
                currentLanguage = "eng";  // American English
            }
            else if (currentCulture.Name.Equals("vi-VN", StringComparison.OrdinalIgnoreCase))
            {
                currentLanguage = "viet"; // Vietnamese
            }
            else if (currentCulture.Name.Equals("es-ES", StringComparison.OrdinalIgnoreCase))
            {
                currentLanguage = "spn";  // Spanish
            }
            else if (currentCulture.Name.Equals("ru-RU", StringComparison.OrdinalIgnoreCase))
            {
                currentLanguage = "rus";  // Russian
            }
            else if (currentCulture.Name.Equals("th-TH", StringComparison.OrdinalIgnoreCase))
            {
                currentLanguage = "thai"; // Thai
            }
            else
            {
                currentLanguage = "eng";  // Default to English if no specific language is detected
            }

            // Filled after the language is chosen; the table does not depend on it and holds every
            // language, so switching later needs no reload.
            InitializeTranslations();
        }

        /// <summary>
        /// Creates the manager, and with it runs culture detection, on first read; later reads
        /// return that same object whatever the culture has become.
        /// </summary>
        public static LanguageManager Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new LanguageManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Called only from the constructor, after the starting language has been set.
        /// </summary>
        private void InitializeTranslations()
        {
            // Each language block holds the same 24 keys: eight general messages, six settings
            // labels and ten instance labels numbered 1 to 10. The inner initializers call Add, so
            // a duplicated message key throws ArgumentException when the manager is built. The
            // outer index initializers assign, so a repeated language code would replace the
            // earlier block. A key left out of one block is still served from the "eng" block by
            // the indexer.
            translations = new Dictionary<string, Dictionary<string, string>>
            {
                ["eng"] = new Dictionary<string, string>
                {
                    { "Update_Verify", "Checking for updates..." },
                    { "Update_Updating", "Downloading updates" },
                    { "VCRuntime", "Installing VCRuntime Please wait!"},
                    { "Reinforce_Revalidate", "Force revalidation of files" },
                    { "MainNotFound", "The main game executable was not found!" },
                    { "PlayGameTitle", "PLAY" },
                    { "AccessSite", "Access website" },
                    { "Register", "Register" },

                    // SETTINGS
                    { "Settings_Title", "SETTINGS" },
                    { "Saved_Text_Title", "* Your changes are saved automatically." },
                    { "Settings_Instance_Label", "Instance" },
                    { "Settings_Resolution_Label", "Resolution" },
                    { "Settings_Language_Label", "Language" },
                    { "Settings_Login_Access_Label", "Access Login" },

                    // Instances
                    { "Settings_Instance_1", "Instance #1" },
                    { "Settings_Instance_2", "Instance #2" },
                    { "Settings_Instance_3", "Instance #3" },
                    { "Settings_Instance_4", "Instance #4" },
                    { "Settings_Instance_5", "Instance #5" },
                    { "Settings_Instance_6", "Instance #6" },
                    { "Settings_Instance_7", "Instance #7" },
                    { "Settings_Instance_8", "Instance #8" },
                    { "Settings_Instance_9", "Instance #9" },
                    { "Settings_Instance_10", "Instance #10" },
                },
                ["por"] = new Dictionary<string, string>
                {
                    { "Update_Verify", "Verificando atualizações..." },
                    { "Update_Updating", "Baixando atualizações" },
                    { "VCRuntime", "Instalando VCRuntime Aguarde!"},
                    { "Reinforce_Revalidate", "Forçar revalidação de arquivos" },
                    { "MainNotFound", "O main principal do jogo não foi encontrado!" },
                    { "PlayGameTitle", "JOGAR" },
                    { "AccessSite", "Acessar o site" },
                    { "Register", "Cadastre-se" },

                    // SETTINGS
                    { "Settings_Title", "CONFIGURAÇÕES" },
                    { "Saved_Text_Title", "* Suas alterações são salvas automaticamente." },
                    { "Settings_Instance_Label", "Instância" },
                    { "Settings_Resolution_Label", "Resolução" },
                    { "Settings_Language_Label", "Idioma" },
                    { "Settings_Login_Access_Label", "Login de acesso" },

                    // Instances
                    { "Settings_Instance_1", "Instância #1" },
                    { "Settings_Instance_2", "Instância #2" },
                    { "Settings_Instance_3", "Instância #3" },
                    { "Settings_Instance_4", "Instância #4" },
                    { "Settings_Instance_5", "Instância #5" },
                    { "Settings_Instance_6", "Instância #6" },
                    { "Settings_Instance_7", "Instância #7" },
                    { "Settings_Instance_8", "Instância #8" },
                    { "Settings_Instance_9", "Instância #9" },
                    { "Settings_Instance_10", "Instância #10" },
                    },
                ["spn"] = new Dictionary<string, string>
                {
                    { "Update_Verify", "Verificando actualizaciones..." },
                    { "Update_Updating", "Descargando actualizaciones" },
                    { "VCRuntime", "Instalando VCRuntime ¡Espere!"},
                    { "Reinforce_Revalidate", "Forzar la revalidación de archivos" },
                    { "MainNotFound", "¡El ejecutable principal del juego no fue encontrado!" },
                    { "PlayGameTitle", "JUGAR" },
                    { "AccessSite", "Acceder al sitio web" },
                    { "Register", "Registrar" },

                    // SETTINGS
                    { "Settings_Title", "AJUSTES" },
                    { "Saved_Text_Title", "* Tus cambios se guardan automáticamente." },
                    { "Settings_Instance_Label", "Instancia" },
                    { "Settings_Resolution_Label", "Resolución" },
                    { "Settings_Language_Label", "Idioma" },
                    { "Settings_Login_Access_Label", "Acceso de Inicio de Sesión" },

                    // Instances
                    { "Settings_Instance_1", "Instancia #1" },
                    { "Settings_Instance_2", "Instancia #2" },
                    { "Settings_Instance_3", "Instancia #3" },
                    { "Settings_Instance_4", "Instancia #4" },
                    { "Settings_Instance_5", "Instancia #5" },
                    { "Settings_Instance_6", "Instancia #6" },
                    { "Settings_Instance_7", "Instancia #7" },
                    { "Settings_Instance_8", "Instancia #8" },
                    { "Settings_Instance_9", "Instancia #9" },
                    { "Settings_Instance_10", "Instancia #10" },
                    },
                ["viet"] = new Dictionary<string, string>
                {
                    { "Update_Verify", "Kiểm tra cập nhật..." },
                    { "Update_Updating", "Đang tải xuống bản cập nhật" },
                    { "VCRuntime", "Đang cài đặt VCRuntime Vui lòng chờ!!"},
                    { "Reinforce_Revalidate", "Buộc xác nhận lại các tập tin" },
                    { "MainNotFound", "Không tìm thấy tệp thực thi chính của trò chơi!" },
                    { "PlayGameTitle", "CHƠI" },
                    { "AccessSite", "Truy cập trang web" },
                    { "Register", "Đăng ký" },

                    // SETTINGS
                    { "Settings_Title", "CÀI ĐẶT" },
                    { "Saved_Text_Title", "* Các thay đổi của bạn được lưu tự động." },
                    { "Settings_Instance_Label", "Thực thể" },
                    { "Settings_Resolution_Label", "Độ phân giải" },
                    { "Settings_Language_Label", "Ngôn ngữ" },
                    { "Settings_Login_Access_Label", "Truy cập Đăng nhập" },

                    // Instances
                    { "Settings_Instance_1", "Thực thể #1" },
                    { "Settings_Instance_2", "Thực thể #2" },
                    { "Settings_Instance_3", "Thực thể #3" },
                    { "Settings_Instance_4", "Thực thể #4" },
                    { "Settings_Instance_5", "Thực thể #5" },
                    { "Settings_Instance_6", "Thực thể #6" },
                    { "Settings_Instance_7", "Thực thể #7" },
                    { "Settings_Instance_8", "Thực thể #8" },
                    { "Settings_Instance_9", "Thực thể #9" },
                    { "Settings_Instance_10", "Thực thể #10" },
                    },
                ["chs"] = new Dictionary<string, string>
                {
                    { "Update_Verify", "检查更新..." },
                    { "Update_Updating", "下载更新" },
                    { "VCRuntime", "正在安装 VCRuntime 请稍候！"},
                    { "Reinforce_Revalidate", "强制重新验证文件" },
                    { "MainNotFound", "未找到游戏的主执行文件！" },
                    { "PlayGameTitle", "玩" },
                    { "AccessSite", "访问网站" },
                    { "Register", "注册" },

                    // SETTINGS
                    { "Settings_Title", "设置" },
                    { "Saved_Text_Title", "* 您的更改已自动保存。" },
                    { "Settings_Instance_Label", "实例" },
                    { "Settings_Resolution_Label", "分辨率" },
                    { "Settings_Language_Label", "语言" },
                    { "Settings_Login_Access_Label", "登录访问" },

                    // Instances
                    { "Settings_Instance_1", "实例 #1" },
                    { "Settings_Instance_2", "实例 #2" },
                    { "Settings_Instance_3", "实例 #3" },
                    { "Settings_Instance_4", "实例 #4" },
                    { "Settings_Instance_5", "实例 #5" },
                    { "Settings_Instance_6", "实例 #6" },
                    { "Settings_Instance_7", "实例 #7" },
                    { "Settings_Instance_8", "实例 #8" },
                    { "Settings_Instance_9", "实例 #9" },
                    { "Settings_Instance_10", "实例 #10" },
                    },
                ["rus"] = new Dictionary<string, string>
                {
                    { "Update_Verify", "Проверка обновлений..." },
                    { "Update_Updating", "Загрузка обновлений" },
                    { "VCRuntime", "Установка VCRuntime, пожалуйста подождите!"},
                    { "Reinforce_Revalidate", "Принудительная повторная проверка файлов" },
                    { "MainNotFound", "Основной исполняемый файл игры не найден!" },
                    { "PlayGameTitle", "ИГРАТЬ" },
                    { "AccessSite", "Перейти на сайт" },
                    { "Register", "Регистрация" },

                    // SETTINGS
                    { "Settings_Title", "НАСТРОЙКИ" },
                    { "Saved_Text_Title", "* Ваши изменения сохраняются автоматически." },
                    { "Settings_Instance_Label", "Экземпляр" },
                    { "Settings_Resolution_Label", "Разрешение" },
                    { "Settings_Language_Label", "Язык" },
                    { "Settings_Login_Access_Label", "Вход" },

                    // Instances
                    { "Settings_Instance_1", "Экземпляр №1" },
                    { "Settings_Instance_2", "Экземпляр №2" },
                    { "Settings_Instance_3", "Экземпляр №3" },
                    { "Settings_Instance_4", "Экземпляр №4" },
                    { "Settings_Instance_5", "Экземпляр №5" },
                    { "Settings_Instance_6", "Экземпляр №6" },
                    { "Settings_Instance_7", "Экземпляр №7" },
                    { "Settings_Instance_8", "Экземпляр №8" },
                    { "Settings_Instance_9", "Экземпляр №9" },
                    { "Settings_Instance_10", "Экземпляр №10" },
                    },
                ["thai"] = new Dictionary<string, string>
                {
                    { "Update_Verify", "กำลังตรวจสอบการอัปเดต..." },
                    { "Update_Updating", "กำลังดาวน์โหลดการอัปเดต" },
                    { "VCRuntime", "กำลังติดตั้ง VCRuntime กรุณารอสักครู่!"},
                    { "Reinforce_Revalidate", "บังคับตรวจสอบไฟล์ใหม่อีกครั้ง" },
                    { "MainNotFound", "ไม่พบไฟล์หลักของเกม!" },
                    { "PlayGameTitle", "เล่น" },
                    { "AccessSite", "เข้าสู่เว็บไซต์" },
                    { "Register", "สมัครสมาชิก" },

                    // SETTINGS
                    { "Settings_Title", "การตั้งค่า" },
                    { "Saved_Text_Title", "* การเปลี่ยนแปลงของคุณจะถูกบันทึกอัตโนมัติ" },
                    { "Settings_Instance_Label", "อินสแตนซ์" },
                    { "Settings_Resolution_Label", "ความละเอียด" },
                    { "Settings_Language_Label", "ภาษา" },
                    { "Settings_Login_Access_Label", "เข้าสู่ระบบ" },

                    // Instances
                    { "Settings_Instance_1", "อินสแตนซ์ #1" },
                    { "Settings_Instance_2", "อินสแตนซ์ #2" },
                    { "Settings_Instance_3", "อินสแตนซ์ #3" },
                    { "Settings_Instance_4", "อินสแตนซ์ #4" },
                    { "Settings_Instance_5", "อินสแตนซ์ #5" },
                    { "Settings_Instance_6", "อินสแตนซ์ #6" },
                    { "Settings_Instance_7", "อินสแตนซ์ #7" },
                    { "Settings_Instance_8", "อินสแตนซ์ #8" },
                    { "Settings_Instance_9", "อินสแตนซ์ #9" },
                    { "Settings_Instance_10", "อินสแตนซ์ #10" },
                    },
            };
        }

        /// <summary>
        /// Looks in the current language's dictionary first; if the key is absent there and the
        /// language is not English, it retries in "eng", and otherwise yields "Undefined". Example:
        /// with "por" selected, "Settings_Title" returns the Portuguese entry, while an unknown
        /// "Foo" misses in both "por" and "eng" and gives "Undefined". Keys are case-sensitive, and
        /// a null key makes Dictionary.TryGetValue throw ArgumentNullException.
        /// </summary>
        public string this[string key] => translations.TryGetValue(CurrentLanguage, out var langDict) && langDict.TryGetValue(key, out var value) ? value 
            : (CurrentLanguage != "eng" && translations.TryGetValue("eng", out var fb) && fb.TryGetValue(key, out var fv) ? fv : "Undefined");
    }
}
