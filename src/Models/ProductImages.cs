/*
 * Serializable record of one product image, identified by uuid and linked by hid strings to its
 * restaurant and product.
 */
using System;

namespace Models
{
    [Serializable]
    public class ProductImages
    {
        public string name;
        public string uuid;
        public string is_active;
        public string deleted_at;
        public string hid;
        public string h_restaurant_id;
        public string h_restaurant_product_id;
    }
}
