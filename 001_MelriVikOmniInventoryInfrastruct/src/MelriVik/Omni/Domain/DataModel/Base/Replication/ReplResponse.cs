namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// The paging part of a replication answer: RecordsRemaining tells how many records follow,
    /// LastKey is the key to ask the next page from, MaxKey the key to keep once all are read.
    /// </summary>
    public abstract class ReplResponse
    {
        public int RecordsRemaining { get; set; }
        public string LastKey { get; set; }
        public string MaxKey { get; set; }
    }
}
