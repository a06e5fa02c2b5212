namespace Models
{
    /// <summary>The current restaurant / table pair.</summary>
    public class rest_id
    {
        public string resta_id { get; set; }
        public string resta_table_id { get; set; }
    }
}
