using System.Collections.Generic;

/// <summary>
/// The string table that addadmin, adminbbs and editinfo read their hidden strings from.
/// The strings themselves are not part of this program, so the table is empty and read-only:
/// every lookup fails and names the key it was asked for.
/// </summary>
public class CTXHp863dhDz0
{
    public static readonly CTXHp863dhDz0 Res = new CTXHp863dhDz0();

    public string this[string key]
    {
        get { throw new KeyNotFoundException("CTXHp863dhDz0.Res has no string \"" + key + "\""); }
    }
}
