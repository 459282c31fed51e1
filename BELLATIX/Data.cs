namespace BELLATIX
{
    /// <summary>
    /// Per-document settings. units holds one index into PileGroupAnalysisDocuments.Unit for each
    /// unit slot; Conv0 to Conv20 read slots 0 to 20.
    /// </summary>
    [System.Serializable]
    public class Data
    {
        public short[] units = new short[21];
    }
}
