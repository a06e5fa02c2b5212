/*
 * Serializable reply envelope whose result is a list of result entries.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class response
{
    public string status;
    public string messages;
    public string code;
    public List<result> result;
}
