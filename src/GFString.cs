using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class GFString
{
    public static string EscapeURL(string text){
        return WWW.EscapeURL(text);
    }

    public static string UnEscapeURL(string text){
        return WWW.UnEscapeURL(text);
    }

    // given a set string like("txt12345"), returns the substring of the same text but without a final number
    public static string GetUnindexedString(string str)
    {
        if(str.Length > 1)
        {
            // Only one trailing digit is removed: "txt12" gives "txt1".
            int a = str[str.Length-1];
            if('0' <= a && a <= '9')
                return str.Substring(0, str.Length-1);
        }

        // A string without a trailing digit gives empty, not itself.
        return string.Empty;
    }

    // compare given the last character is an index
    public static bool CompareUnindexedString(string s1, string s2)
    {
        // Throws on an empty string. Comparison ignores case and only one trailing digit.
        int l1 = s1.Length;
        int l2 = s2.Length;

        // optinally ignore last character if index
        if('0' <= s1[l1-1] && s1[l1-1] <= '9') l1--;
        if('0' <= s2[l2-1] && s2[l2-1] <= '9') l2--;
        // dont use for backslashes indexes and such..

        return l1 == l2 && string.Compare(s1, 0, s2, 0, l1, true) == 0; // string "equal"
    }

    // return String with ending string trimmed
    public static string CutEndOfString(string str, string ending)
    {
        // Ignores case. Length is taken from ending, which is assumed to be the same length in
        // lower case.
        if(str.ToLower().EndsWith(ending.ToLower()))
            return str.Substring(0, str.Length - ending.Length);

        return str;
    }

    // add elements of array to the end of list
    public static void PushInStringList(List<string> list, string[] add)
    {
        foreach(string s in add)
            list.Add(s);
    }

    // add single element to end of list
    public static void PushInStringList(List<string> list, string s)
    {
        list.Add(s);
    }

    // EXAMPLE: "0.068, 43.327, 3.467, 48.306, 4.069, 49.694, ...
    public static Vector2[] ParseListOfVector2(string str)
    {
        char[] array = { ',' };
        string[] split = str.Split(array);
        // An odd trailing number is dropped. Unparsable entries become 0.
        Vector2[] r = new Vector2[split.Length / 2];
        for(int i=0; i<r.Length; i++)
        {
            float x, y;
            float.TryParse(split[i*2], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
            float.TryParse(split[i*2+1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
            r[i] = new Vector2(x, y);
        }
        return r;
    }
}
