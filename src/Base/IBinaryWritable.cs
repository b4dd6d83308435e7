/*
 * Contract for objects that save and load themselves in binary form.
 */
using System.IO;

namespace Base
{
    public interface IBinaryWritable
    {
        void BinaryWrite(BinaryWriter a_binaryWriter);

        void BinaryRead(BinaryReader a_binaryReader);
    }
}
