namespace BaseDataTypes
{
    // An int kept by reference, so that a reward can set a value that lives in the saved progression.
    public class IntClass
    {
        public int MyInt;

        public IntClass()
        {
        }
    }
}
