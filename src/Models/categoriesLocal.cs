/*
 * SQLite table row for a category, mapped by SQLite4Unity3d through its public properties; it
 * holds most scalar fields of categories but no product list.
 */
using SQLite4Unity3d;

namespace Models
{
    public class categoriesLocal
    {
        public categoriesLocal()
        {
        }

        /// <summary>
        /// Assigned by SQLite on insert, separate from the server-side h_id and hid strings.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int l_id { get; set; }

        public string h_id { get; set; }
        public string name { get; set; }
        public string short_description { get; set; }
        public string long_description { get; set; }
        public string thumb_img_path { get; set; }
        public string is_active { get; set; }
        public string hid { get; set; }
        public string h_restaurant_id { get; set; }
    }
}
