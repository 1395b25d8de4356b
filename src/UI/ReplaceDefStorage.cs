using System;
using System.IO;
using System.Text.Json;

namespace Belrilio.UI
{
    /// <summary>
    /// Keeps the rename rule in fkn-replace-def.json under the user's application-data folder.
    /// </summary>
    internal static class ReplaceDefStorage
    {
        private const string FileName = "fkn-replace-def.json";

        private static string GetFilePath() =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Belrilio", FileName);

        /// <summary>
        /// The saved rule, or null when there is no file.
        /// </summary>
        internal static ReplaceDefDto? LoadReplaceDef()
        {
            var path = GetFilePath();
            if (!File.Exists(path)) return null;
            return JsonSerializer.Deserialize<ReplaceDefDto>(File.ReadAllText(path));
        }

        internal static void SaveReplaceDef(ReplaceDefDto replaceDef)
        {
            var path = GetFilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            File.WriteAllText(path, JsonSerializer.Serialize(replaceDef));
        }
    }
}
