namespace BELLATIX
{
    /// <summary>
    /// One unit of measurement: its name, its abbreviation and the factor that turns a value in
    /// this unit into the base unit of its kind.
    /// </summary>
    [System.Serializable]
    public class Unit
    {
        public string name;
        public string arr;
        public double conv;

        public Unit(string name, string arr, double conv)
        {
            this.name = name;
            this.arr = arr;
            this.conv = conv;
        }
    }
}
