// Stand-in for Pinyin4net (a Chinese character to Hanyu Pinyin converter): takes a character's
// readings from the kMandarin field of Unicode's Unihan database, as Debian's unicode-data package
// installs it (/usr/share/unicode/Unihan_Readings.txt.bz2), and formats them as asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.BZip2;
using Pinyin4net.Format;

namespace Pinyin4net.Format
{
    public enum HanyuPinyinCaseType
    {
        LOWERCASE,
        UPPERCASE
    }

    public enum HanyuPinyinToneType
    {
        /// <summary>Tones as marks over the vowels (gāng), as Unihan writes them.</summary>
        WITH_TONE_MARK,
        /// <summary>No tones (gang); ü is written v.</summary>
        WITHOUT_TONE
    }

    public class HanyuPinyinOutputFormat
    {
        public HanyuPinyinOutputFormat()
        {
            CaseType = HanyuPinyinCaseType.LOWERCASE;
            ToneType = HanyuPinyinToneType.WITH_TONE_MARK;
        }

        public HanyuPinyinCaseType CaseType { get; set; }

        public HanyuPinyinToneType ToneType { get; set; }
    }
}

namespace Pinyin4net
{
    public static class PinyinHelper
    {
        /// <summary>Debian's unicode-data package puts the Unihan readings here.</summary>
        public const string ReadingsFile = "/usr/share/unicode/Unihan_Readings.txt.bz2";

        private static readonly object loadLock = new object();
        private static Dictionary<char, string[]> readings;

        /// <summary>Loaded on first use; a failed load is tried again on the next call.</summary>
        private static Dictionary<char, string[]> Readings
        {
            get
            {
                Dictionary<char, string[]> map = Volatile.Read(ref readings);
                if (map != null) return map;
                lock (loadLock)
                {
                    if (readings == null)
                        Volatile.Write(ref readings, LoadReadings());
                    return readings;
                }
            }
        }

        /// <summary>
        /// The character's Mandarin readings, most common first, formatted as asked;
        /// null when Unihan gives it none (not a Han character, or no kMandarin entry).
        /// </summary>
        public static string[] ToHanyuPinyinStringArray(char ch, HanyuPinyinOutputFormat outputFormat)
        {
            if (outputFormat == null) throw new ArgumentNullException("outputFormat");

            string[] found;
            if (!Readings.TryGetValue(ch, out found))
                return null;

            string[] result = new string[found.Length];
            for (int i = 0; i < found.Length; i++)
            {
                string s = found[i];
                if (outputFormat.ToneType == HanyuPinyinToneType.WITHOUT_TONE)
                    s = RemoveTones(s);
                s = outputFormat.CaseType == HanyuPinyinCaseType.UPPERCASE
                    ? s.ToUpperInvariant()
                    : s.ToLowerInvariant();
                result[i] = s;
            }
            return result;
        }

        /// <summary>gāng -> gang, nǚ -> nv: drops the tone marks, writes ü as v.</summary>
        private static string RemoveTones(string syllable)
        {
            string decomposed = syllable.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder(decomposed.Length);
            foreach (char c in decomposed)
            {
                if (c == '\u0308')
                {
                    // diaeresis: the letter before it is u (ü) or U (Ü)
                    int last = sb.Length - 1;
                    if (last >= 0 && (sb[last] == 'u' || sb[last] == 'U'))
                        sb[last] = sb[last] == 'u' ? 'v' : 'V';
                    continue;
                }
                if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark)
                    continue;
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the kMandarin lines ("U+94A2&lt;TAB&gt;kMandarin&lt;TAB&gt;gāng", readings separated
        /// by spaces) of the compressed Unihan file. Characters outside the Basic Multilingual Plane
        /// are skipped: the callers pass single chars.
        /// </summary>
        private static Dictionary<char, string[]> LoadReadings()
        {
            if (!File.Exists(ReadingsFile))
                throw new FileNotFoundException("Unihan readings not found; install Debian's unicode-data package.", ReadingsFile);

            Dictionary<char, string[]> map = new Dictionary<char, string[]>();
            using (FileStream file = File.OpenRead(ReadingsFile))
            using (BZip2InputStream bz = new BZip2InputStream(file))
            using (StreamReader reader = new StreamReader(bz, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0 || line[0] == '#')
                        continue;
                    string[] fields = line.Split('\t');
                    if (fields.Length < 3 || fields[1] != "kMandarin" || !fields[0].StartsWith("U+", StringComparison.Ordinal))
                        continue;

                    int codePoint;
                    if (!int.TryParse(fields[0].Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out codePoint)
                        || codePoint > 0xFFFF)
                        continue;

                    string[] values = fields[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < values.Length; i++)
                        values[i] = values[i].Normalize(NormalizationForm.FormC);
                    if (values.Length > 0)
                        map[(char)codePoint] = values;
                }
            }
            return map;
        }
    }
}
