namespace Presentation.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The whole number a field holds, or null when it is empty or not a number.
        /// </summary>
        public static int? ToInt(this string text)
        {
            int number;
            if (int.TryParse(text, out number))
            {
                return number;
            }
            return null;
        }
    }
}
