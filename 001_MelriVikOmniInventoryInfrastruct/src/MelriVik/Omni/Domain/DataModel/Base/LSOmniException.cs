using System;

namespace MelriVik.Omni.Domain.DataModel.Base
{
    /// <summary>
    /// The exception the service client throws for a failed call. It derives from
    /// DordaViaException so that a catch of either name sees the service's failures.
    /// </summary>
    public class LSOmniException : DordaViaException
    {
        public LSOmniException(StatusCode statusCode, string message)
            : base(statusCode, message)
        {
        }

        public LSOmniException(StatusCode statusCode, string message, Exception innerException)
            : base(statusCode, message, innerException)
        {
        }
    }
}
