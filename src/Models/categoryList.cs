/*
 * Serializable reply envelope whose result is a single RestaurantInfo.
 */
using System;

namespace Models
{
    [Serializable]
    public class categoryList
    {
        public string status;
        public string message;
        public string code;
        public RestaurantInfo result;
    }
}
