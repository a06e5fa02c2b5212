/*
 * A restaurant reply: identity, host URL, colour code, table, categories, messages and images,
 * where each RestaurantImages carries one uuid.
 */
using System;
using System.Collections.Generic;
using Models;

[Serializable]
public class RestaurantInfo
{
    public string name;
    public string hid;
    public string h_location_id;
    public string host_url;
    public string color_code;
    public Table table;
    public List<categories> categories;
    public List<RestaurantImages> images;
    public List<Messages> messages;
}

[Serializable]
public class RestaurantImages
{
    public string uuid;
}
