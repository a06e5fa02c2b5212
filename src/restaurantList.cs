/*
 * A list reply: status, code and message around LocationResult entries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class restaurantList
{
    public string status;
    public string code;
    public string message;
    public List<LocationResult> result;
}
