using System;

namespace MelriVik.Omni.Domain.DataModel.Inventory
{
    /// <summary>
    /// A failure of the inventory app, identified by its error code; the screens map the code to
    /// a message.
    /// </summary>
    public class InventoryException : Exception
    {
        public InventoryException(InventoryErrorCode errorCode)
            : this(errorCode, null)
        {
        }

        public InventoryException(InventoryErrorCode errorCode, Exception innerException)
            : base(errorCode.ToString(), innerException)
        {
            ErrorCode = errorCode;
        }

        public InventoryErrorCode ErrorCode { get; private set; }
    }
}
