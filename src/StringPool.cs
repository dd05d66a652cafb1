namespace StringPool
{
    /// <summary>
    /// The hidden string table of CtrlPDFViewer, which is not decoded here: each entry reads as a
    /// placeholder that names its offset, the same each time.
    /// </summary>
    internal static class Strings
    {
        public static string yJB02rA98(int offset)
        {
            return "#" + offset;
        }
    }
}
