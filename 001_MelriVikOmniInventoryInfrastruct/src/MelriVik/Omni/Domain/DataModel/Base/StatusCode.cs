namespace MelriVik.Omni.Domain.DataModel.Base
{
    /// <summary>
    /// Failure status sent by the back-office service with a failed call.
    /// </summary>
    public enum StatusCode
    {
        BadRequest = 1,
        NotAuthenticated = 2,
        NotFound = 3,
        Conflict = 4,
        InvalidParameters = 5
    }
}
