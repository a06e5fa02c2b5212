/// <summary>
/// A stored restaurant row keyed by hid, with name and location id.
/// </summary>
public class RestaurantInfoLocal
{
    [PrimaryKey]
    public string hid { get; set; }
    public string name { get; set; }
    public string h_location_id { get; set; }
}
