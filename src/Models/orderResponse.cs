/*
 * The shape of an order reply: status, code and message around a result that repeats the
 * restaurant and table ids and lists products with ids, status and a nested Product.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    [Serializable]
    public class orderResponse
    {
        public string status;
        public string code;
        public string message;
        public orderResult result;
    }

    [Serializable]
    public class orderResult
    {
        public string status;
        public string h_restaurant_id;
        public string h_restaurant_table_id;
        public List<resProduct> products;
    }

    [Serializable]
    public class resProduct
    {
        public string hid;
        public string h_restaurant_order_id;
        /// <summary>
        /// Price and quantity arrive as text here, unlike the cart's integers.
        /// </summary>
        public string price;
        public string quantity;
        public string status;
        public Product detail;
    }
}
