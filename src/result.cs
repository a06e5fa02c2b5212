/*
 * A pair of one identifier, hid, and a name.
 */
using System;

[Serializable]
public class result
{
    public string hid;
    public string name;
}
