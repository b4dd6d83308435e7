namespace BaseDataTypes
{
    // A bool kept by reference, so that a reward can set a flag that lives in the saved progression.
    public class BoolClass
    {
        public bool MyBool;

        public BoolClass()
        {
        }
    }
}
