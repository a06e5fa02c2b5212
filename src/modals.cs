/*
 * Serializable modals entry: a named, typed item keyed by uuid and tied to a product.
 */
using System;

[Serializable]
public class modals
{
    public string name;
    public string uuid;
    public string type;
    public string is_active;
    public string deleted_at;
    public string hid;
    public string h_restaurant_product_id;
}
