/*
 * Serializable shapes for a location reply: a status envelope holding a list of LocationResult
 * entries, each keeping its coordinates, radii in feet and miles, and flags as strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class LocationResponse
{
    public string status;
    public string messages;
    public string code;
    public List<LocationResult> result;
}

[Serializable]
public class LocationResult
{
    public string name;
    public string about;
    public string address;
    public string contact_no;
    /// <summary>
    /// Latitude and longitude are strings, so they need parsing before any distance math.
    /// </summary>
    public string lat;
    public string lng;
    public string radius_in_feet;
    public string radius_in_mile;
    public string user_id;
    public string is_active;
    public string is_cube_box;
    public string is_order;
    public string host_url;
    public string hid;
    public string h_location_id;
}
