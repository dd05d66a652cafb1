using System.Resources;

namespace PELDEBEX.Client.Language
{
    /// <summary>
    /// Texts from the language data that ships with the library (Language.resx); a key it does not
    /// hold comes back as the key.
    /// </summary>
    public static class LanguageService
    {
        private static readonly ResourceManager m_strings = new ResourceManager("PELDEBEX.Client.Language", typeof(LanguageService).Assembly);

        public static string GetString(string key)
        {
            return m_strings.GetString(key) ?? key;
        }

        public static string GetString(string key, object[] args)
        {
            return string.Format(GetString(key), args);
        }
    }
}
