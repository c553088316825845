/*
 * Holds an update file's raw bytes in one static buffer that is shared process-wide; ParseDsFile
 * fills it and Buf exposes it.
 */
using System.IO;

namespace MelteTor.UpdateProgress.ServoMotorUpdate
{
    class DatFile
    {
        static private byte[] m_buffer;
        static internal byte[] Buf
        {
            get { return DatFile.m_buffer; }
        }

        static internal UpdateErr ParseDsFile(string fileName)
        {
            DatFile.m_buffer = File.ReadAllBytes(fileName);

            return UpdateErr.Success;
        }
    }
}
