using System;

namespace MelriVik.Omni.Domain.DataModel.Base
{
    /// <summary>
    /// A failure reported by the back-office service, with the status it sent.
    /// </summary>
    public class DordaViaException : Exception
    {
        public DordaViaException(StatusCode statusCode, string message)
            : base(message)
        {
            StatusCode = statusCode;
        }

        public DordaViaException(StatusCode statusCode, string message, Exception innerException)
            : base(message, innerException)
        {
            StatusCode = statusCode;
        }

        public StatusCode StatusCode { get; private set; }
    }
}
