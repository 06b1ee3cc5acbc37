namespace BELVOVEX.Model
{
    /// <summary>
    /// An ID and its display name: product category, state, age group, gender or location.
    /// </summary>
    public class Category
    {
        public int ID { get; set; }
        public string NAME { get; set; }
    }
}
