/*
 * Pairs a sound name with an integer delay value; BaseAudio.Initialize takes an array of these.
 */
namespace Base
{
    public struct DelaySoundName
    {
        public int Delay;
        public string Name;

        public DelaySoundName(int a_delay, string a_name)
        {
            Delay = a_delay;
            Name = a_name;
        }
    }
}
