/*
 * Maps English language names to two-letter language codes through one shared static dictionary
 * that the Map getter fills on its first read. GetCode looks a name up in that dictionary and
 * returns null when the name is absent.
 */
using System.Collections.Generic;

public sealed class LangCodeMap
{
    private LangCodeMap()
    {
    }

    /// <summary>
    /// Starts empty, and a Count of zero is the only sign that it has not been filled yet.
    /// </summary>
    private static Dictionary<string, string> _map = new Dictionary<string, string>();

    public static Dictionary<string, string> Map
    {
        get
        {
            // Filling only while the dictionary is empty keeps Add from throwing on duplicate keys
            // when Map is read again. If the dictionary is ever cleared, the next read fills it
            // again.
            if (_map.Count == 0)
            {
                _map.Add("Afrikaans", "af");
                _map.Add("Arabic", "ar");
                _map.Add("Basque", "eu");
                _map.Add("Belarusian", "be");
                _map.Add("Bulgarian", "bg");
                _map.Add("Catalan", "ca");
                _map.Add("Chinese", "zh");
                _map.Add("Czech", "cs");
                _map.Add("Danish", "da");
                _map.Add("Dutch", "nl");
                _map.Add("English", "en");
                _map.Add("Estonian", "et");
                _map.Add("Faroese", "fo");
                _map.Add("Finnish", "fi");
                _map.Add("French", "fr");
                _map.Add("German", "de");
                _map.Add("Greek", "el");
                _map.Add("Hebrew", "he");
                _map.Add("Icelandic", "is");
                _map.Add("Indonesian", "id");
                _map.Add("Italian", "it");
                _map.Add("Japanese", "ja");
                _map.Add("Korean", "ko");
                _map.Add("Latvian", "lv");
                _map.Add("Lithuanian", "lt");
                _map.Add("Norwegian", "nb");
                _map.Add("Portuguese", "pt");
                _map.Add("Romanian", "ro");
                _map.Add("Russian", "ru");
                _map.Add("SerboCroatian", "sr");
                _map.Add("Slovenian", "sl");
                _map.Add("Spanish", "es");
                _map.Add("Swedish", "sv");
                _map.Add("Thai", "th");
                _map.Add("Turkish", "tr");
                _map.Add("Ukrainian", "uk");
                _map.Add("Vietnamese", "vi");
                // Unknown and English both give "en", so a code does not always lead back to a
                // single name.
                _map.Add("Unknown", "en");
                _map.Add("Hungarian", "hu");
            }

            return _map;
        }
    }

    public static string GetCode(string lang)
    {
        string code;
        // The default comparer is case-sensitive, so "english" is not found. A miss leaves code
        // null, and a null lang makes TryGetValue throw.
        Map.TryGetValue(lang, out code);
        return code;
    }
}
