namespace BELVOVEX.Model
{
    /// <summary>
    /// One entry of a FilterGroup.
    /// </summary>
    public class FilterData
    {
    }
}
