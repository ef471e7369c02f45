/*
 * Turns a storage location name into a comma-separated sequence of parts for speech output,
 * normalizing numeric parts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.Localization
{
    public class TextToSpeechFormatter : LocaleContainer, ITextToSpeechFormatter
    {
        public TextToSpeechFormatter(CultureInfo locale) : base(locale)
        {
        }

        public string FormatLagerplatz(string name)
        {
            if (name == null)
            {
                return null;
            }

            // Dots, slashes and underscores are treated like hyphens as part separators.
            string[] words = name.Replace('.', '-').Replace('/', '-').Replace('_', '-').Split('-');
            if (words.Length == 0)
            {
                return name;
            }

            List<string> wordsConverted = new List<string>();
            foreach (var word in words)
            {
                string wordConverted;
                // Numeric parts lose leading zeros and other parts stay as they are: A.01/007
                // becomes A, 1, 7.
                if (int.TryParse(word, out int wordInt))
                {
                    wordConverted = wordInt.ToString();
                }
                else
                {
                    wordConverted = word;
                }
                wordsConverted.Add(wordConverted);
            }
            return string.Join(", ", wordsConverted);
        }
    }
}
