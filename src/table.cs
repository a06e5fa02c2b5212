/*
 * Serializable restaurant table record; call_for_waiter and every flag arrive as strings.
 */
using System;

[Serializable]
public class Table
{
    public string name;
    public string uuid;
    public string is_active;
    public string hid;
    public string order_no;
    public string h_restaurant_id;
    public string call_for_waiter;
    public string deleted_at;
}
