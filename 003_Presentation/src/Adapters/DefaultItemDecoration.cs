using Android.Content;
using Android.Support.V7.Widget;

namespace Presentation.Adapters
{
    /// <summary>
    /// The decoration every list of the app adds. It keeps RecyclerView.ItemDecoration's defaults:
    /// no offsets around the rows, and nothing drawn over them.
    /// </summary>
    public class DefaultItemDecoration : RecyclerView.ItemDecoration
    {
        public DefaultItemDecoration(Context context)
        {
        }
    }
}
