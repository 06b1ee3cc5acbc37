// Stands where aapt's generated R would: the resource ids the code uses.
namespace BELVOVEX.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int ES = 2130837626;
        }

        public partial class Layout
        {
            public const int Tabbar = 2130903040;
            public const int Toolbar = 2130903041;
        }
    }
}
