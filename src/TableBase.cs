/*
 * Base for table rows read from and written to string lists. It also provides helpers that turn a
 * field string into a typed value, with a default when the string is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableBase
{
    public TableBase()
    {
    }

    /// <summary>
    /// Does nothing here; ref lets an override advance the caller's read position in lstInfo.
    /// </summary>
    public virtual void ReadText(List<string> lstInfo, ref int index)
    {
    }

    public virtual void WriteText(List<string> lstInfo)
    {
    }
    /// <summary>
    /// Null or empty input gives 0, false or string.Empty. Any other text goes to the standard
    /// Parse, which throws on malformed input, so "abc" throws while "" gives 0.
    /// </summary>
    public static int INT(string str)
    {
        if (str == string.Empty || str == null)
            return 0;
        return int.Parse(str);
    }

    public static long LONG(string str)
    {
        if (str == string.Empty || str == null)
            return 0;
        return long.Parse(str);
    }

    public static string STRING(string str)
    {
        if (str == string.Empty || str == null)
            return string.Empty;
        return str;
    }

    public static float FLOAT(string str)
    {
        if (str == string.Empty || str == null)
            return 0f;
        // float.Parse uses the current culture, so "1.5" can fail where the decimal separator is a
        // comma.
        return float.Parse(str);
    }

    public static bool BOOL(string str)
    {
        if (str == string.Empty || str == null)
            return false;
        // bool.Parse accepts only "true" or "false" in any casing, so "1" throws.
        return bool.Parse(str);
    }
}
