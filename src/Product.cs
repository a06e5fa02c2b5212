/*
 * Serializable menu product linked to its restaurant and category by hid strings, carrying
 * ProductImages records and modals entries.
 */
using System;
using System.Collections.Generic;
using Models;

[Serializable]
public class Product
{
    public string name;
    public string short_description;
    public string long_description;
    /// <summary>
    /// Price stays a string, so it needs parsing before any arithmetic.
    /// </summary>
    public string price;
    public string thumb_img_path;
    public string is_active;
    public string deleted_at;
    public string hid;
    public string order_no;
    public string food_type;
    public string h_restaurant_id;
    public string h_restaurant_category_id;
    public List<ProductImages> images;
    public List<modals> modals;

}
