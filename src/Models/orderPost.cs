/*
 * The body of an order request: restaurant and table ids, plus each product's id, quantity and
 * comment.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    [Serializable]
    public class orderPost
    {
        public string h_restaurant_id;
        public string h_restaurant_table_id;
        public List<post_products> products;
    }

    [Serializable]
    public class post_products
    {
        public string h_restaurant_product_id;
        public int quantity;
        public string comments;
    }
}
