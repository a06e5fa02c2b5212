/*
 * Serializable request body carrying restaurant, table, order and order-product ids as strings.
 */
using System;

namespace Models
{
    [Serializable]
    public class cancelPost
    {
        public string h_restaurant_id;
        public string h_restaurant_table_id;
        public string h_restaurant_order_id;
        public string h_restaurant_order_product_id;
    }
}
