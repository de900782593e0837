namespace utils.lang
{
    [System.Serializable]
    public class Pair<TA, TB>
    {
        public TA First;
        public TB Second;

        public Pair()
        {
        }

        public Pair(TA first, TB second)
        {
            First = first;
            Second = second;
        }

        public override string ToString()
        {
            // A null member shows as nothing, as in "(a, )".
            return "(" + First + ", " + Second + ")";
        }
    }
}
