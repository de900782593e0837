namespace utils.lang
{
    /// <summary>
    /// The fields are public and mutable, and no equality is defined, so two triplets compare by
    /// reference.
    /// </summary>
    [System.Serializable]
    public class Triplet<TA, TB, TC>
    {
        public TA First;
        public TB Second;
        public TC Third;

        public Triplet()
        {
        }

        public Triplet(TA first, TB second, TC third)
        {
            First = first;
            Second = second;
            Third = third;
        }
    }
}
