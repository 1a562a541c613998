// Stand-in for I2 Localization (asset-store add-on): term lookup from the game's own terms file,
// I2Languages.txt beside the program: a header "Key TAB language TAB ...", then a term a line,
// with \n for a line break. A term the file does not hold gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static string[] languages;
        static Dictionary<string, string[]> terms;

        public static string CurrentLanguage = "English";

        static void Read()
        {
            if (terms != null) return;
            var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "I2Languages.txt"));
            languages = lines[0].Split('\t').Skip(1).ToArray();
            terms = lines.Skip(1).Select(l => l.Split('\t')).Where(p => p.Length > 1)
                .ToDictionary(p => p[0], p => p.Skip(1).Select(t => t.Replace("\\n", "\n")).ToArray());
        }

        public static bool HasLanguage(string language)
        {
            Read();
            return languages.Contains(language);
        }

        public static string GetTermTranslation(string term, bool FixForRTL = true)
        {
            Read();
            int column = Array.IndexOf(languages, CurrentLanguage);
            return term != null && column >= 0 && terms.TryGetValue(term, out var texts) && column < texts.Length ? texts[column] : null;
        }
    }
}
