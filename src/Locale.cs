/*
 * Loads a static table of localized strings and serves lookups with printf-like substitution. Init
 * maps a language code to a resource under locale/, loads it as a TextAsset and parses it, setting
 * initialized only on success; InitWithText parses supplied text and leaves initialized unchanged.
 * Parse stores each "key: value" line under the Animator hash of its key, so every lookup hashes
 * its id the same way. The table is only ever added to, so parsing a second text with a key
 * already present throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class Locale  {

    static Dictionary<int,string> strings = new Dictionary<int, string>();

    public static bool initialized = false;
    static string filePath;

    public static void Init(string languageCode) {
        filePath = "locale/"+CodeToName(languageCode);
        TextAsset ta = Resources.Load(filePath) as TextAsset;

        // A missing resource returns without parsing, leaving the table and initialized as they
        // were.
        if(ta == null)
            return;

        Parse(ta.text);
        initialized = true;
    }

    public static void InitWithText(string stream, string path) {
        filePath = path;
        Parse(stream);
    }

    static void Parse(string stream) {
        // Empty lines and lines without a colon are skipped; Trim below strips spaces only, not
        // other whitespace.
        string[] lines = stream.Split("\n"[0]);
        for(int i = 0; i < lines.Length; i++) {
            if(System.String.IsNullOrEmpty(lines[i]))
                continue;

            // The limit of 2 splits at the first colon only, so values may hold colons: "title:
            // a:b" gives key "title" and value "a:b".
            string[] keyValuePair = lines[i].Split(new char[]{':'},2);
            if(keyValuePair.Length != 2) {
                continue;
            }
            keyValuePair[0] = keyValuePair[0].Trim(' ');
            keyValuePair[1] = keyValuePair[1].Trim(' ');
            // Turns the two characters backslash and n written in the file into a real line break.
            keyValuePair[1] = keyValuePair[1].Replace("\\n","\n");
            strings.Add(Animator.StringToHash(keyValuePair[0]),keyValuePair[1]);
        }
    }

    public static string GetString(string id) {
        int hash = Animator.StringToHash(id);
        return GetString(hash);
    }

    public static string GetString(int hash) {
        if(!strings.ContainsKey(hash)) {
            // Unknown ids give this fixed text instead of throwing.
            return "MissingString";
        }

        return strings[hash];
    }

    public static string GetString(string id, params object[] args) {
        return GetString(Animator.StringToHash(id),args);
    }

    //C#'s format would have all the placeholders be consecutive numbers ie {0},{1} instead if {1},{2}
    //the placeholder system is character %
    public static string GetString(int hash, params object[] args) {
        string basestr = GetString(hash);
        int strsize = basestr.Length;
        int cursor = 0;
        int argsCursor = 0;

        // Placeholders are consumed left to right: %d, %i and %s insert the next arg via ToString,
        // %f needs a boxed float (the cast throws otherwise) and prints two decimals, %% becomes
        // one %, and any other letter is left as is. "Score %d of %f" with (3, 1.5f) gives "Score
        // 3 of 1.50"; more placeholders than args throws.
        cursor = basestr.IndexOf('%',cursor);

        while(cursor != -1) {

            //verify if the character following the % is within bounds
            if(cursor + 1 >= strsize)
                break;

            switch(basestr[cursor+1]) {
                case 'd':
                case 'i':
                case 's':
                    basestr = Utils.ReplaceAtPos(basestr,args[argsCursor].ToString(),cursor,2);
                    argsCursor++;
                    break;
                case 'f':
                    basestr = Utils.ReplaceAtPos(basestr,((float)args[argsCursor]).ToString("0.00"),cursor,2);
                    argsCursor++;
                    break;
                case '%':
                    // After removing one %, the cursor sits on the remaining %, and the search
                    // below starts past it, so "%%d" yields "%d" and not a substitution.
                    basestr = basestr.Remove(cursor,1);
                    break;
                default:
                    break;
            }
            // Ends the scan when nothing is left after the cursor, e.g. when a substitution or
            // removal was at the end.
            if(cursor+1 >= basestr.Length)
                break;

            cursor = basestr.IndexOf('%',cursor+1);
        }

        return basestr;
    }

    //use ISO 639-1 Code Tables
    public static string CodeToName(string languageCode) {
        if(string.Compare(languageCode,"fr") == 0) {
            return "french";
        } else if(string.Compare(languageCode,"pt") == 0) {
            return "portuguese";
        } else if(string.Compare(languageCode,"it") == 0) {
            return "italian";
        } else if(string.Compare(languageCode,"ru") == 0) {
            return "russian";
        } else if(string.Compare(languageCode,"tr") == 0) {
            return "turkish";
        } else if(string.Compare(languageCode,"es") == 0) {
            return "spanish";
        } else if(string.Compare(languageCode,"ar") == 0) {
            return "arabic";
        } else if(string.Compare(languageCode,"ja") == 0) {
            return "japanese";
        } else if(string.Compare(languageCode,"ko") == 0) {
            return "korean";
        } else if(string.Compare(languageCode,"zh") == 0) {
            return "chinese";
        } else {
            return "english";
        }
    }
}
