using System;
using System.IO;

namespace PELDEBEX.Client.Global
{
    public static class Global
    {
        private static readonly Lazy<string> m_tempPath = new Lazy<string>(() =>
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "PELDEBEX." + Guid.NewGuid().ToString("N"))).FullName);

        /// <summary>
        /// This process's own folder under the system temp folder, created when first read; no
        /// trailing separator.
        /// </summary>
        public static string TempPath
        {
            get { return m_tempPath.Value; }
        }
    }
}
