namespace MelriVik.Omni.Domain.DataModel.Base.Replication
{
    /// <summary>
    /// A segment of a barcode mask as the service replicates it; Del asks for its removal.
    /// </summary>
    public class ReplBarcodeMaskSegment
    {
        public int Id { get; set; }
        public int MaskId { get; set; }
        public int Number { get; set; }
        public int Length { get; set; }
        public int SegmentType { get; set; }
        public int Decimals { get; set; }
        public string Char { get; set; }
        public bool Del { get; set; }
    }
}
