/*
 * A cart row keyed by product id f_id, with name, integer price and quantity.
 */
namespace Models
{
    /// <summary>A product in the cart.</summary>
    public class myOrder
    {
        [PrimaryKey]
        public string f_id { get; set; }
        public string name { get; set; }
        public int price { get; set; }
        public int quantity { get; set; }
    }
}
