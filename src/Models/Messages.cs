/*
 * Serializable message record tied by hid and product id to a restaurant product; only type is
 * numeric.
 */
using System;

namespace Models
{
    [Serializable]
    public class Messages
    {
        public string message;
        public string uuid;
        public string is_active;
        public string deleted_at;
        public string img_path;
        public string hid;
        public string h_restaurant_product_id;
        public int type;
    }
}
