/// <summary>
/// A stored product keyed by h_id; its price is kept as text.
/// </summary>
public class productsLocal
{
    [PrimaryKey]
    public string h_id { get; set; }
    public string name { get; set; }
    public string short_description { get; set; }
    public string price { get; set; }
}
