using Android.App;

namespace Presentation.Activities.Base
{
    /// <summary>
    /// Base of the app's fragments. They are hosted in the content container of an
    /// InventoryActivity (InventoryActivity.ContentId).
    /// </summary>
    public class InventoryFragment : Fragment
    {
    }
}
