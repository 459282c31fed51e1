namespace BELLATIX
{
    /// <summary>
    /// Settings shared by the report writer.
    /// </summary>
    public static class GlobalData
    {
        /// <summary>
        /// Report line width in characters; CFnPrint sizes its fixed-pitch font so that a line
        /// this long fits across a landscape page.
        /// </summary>
        public static int width = 132;
    }
}
