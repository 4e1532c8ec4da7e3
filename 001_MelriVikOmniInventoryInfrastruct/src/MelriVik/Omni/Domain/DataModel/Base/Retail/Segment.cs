namespace MelriVik.Omni.Domain.DataModel.Base.Retail
{
    /// <summary>
    /// One segment of a barcode mask: Length characters of the kind Char stands for.
    /// </summary>
    public class Segment
    {
        public Segment(string c, int length)
        {
            Char = c;
            Length = length;
        }

        public string Char { get; set; }
        public int Length { get; set; }
        public int Decimals { get; set; }
    }
}
