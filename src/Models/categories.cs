/*
 * Serializable category record with descriptions, a thumbnail path and its own Product list;
 * order_no and is_active arrive as strings, not numbers.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    [Serializable]
    public class categories
    {
        public string name;
        public string short_description;
        public string long_description;
        public string thumb_img_path;
        public string is_active;
        public string deleted_at;
        public string hid;
        public string order_no;
        public string h_restaurant_id;
        public List<Product> products;

    }
}
