/*
 * Serializable header holding version bytes, a property count and a serial-number string under
 * fixed key names. A new header stamps fixed version bytes and a zero reserved field, while a
 * restored one takes every value from the stream.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    class MDStreamHeader : ISerializable
    {
        private byte m_ubVerMajor;              // API major version
        private byte m_ubVerMinor;              // API minor version
        private byte m_ubVerBuild;              // API build version   
        private byte m_ubRevision;              // API revision/patches
        private uint m_ulCount;                 // number of properties
        private uint m_ulReserved;              // reserved for future versions
        private String m_strSerNum;             // serial number

        //Deserialization constructor.
        private MDStreamHeader(SerializationInfo pInfo, StreamingContext Context)
        {
            // Each key read here must match the name used in GetObjectData, and SerializationInfo
            // throws if any key is absent from the stream.
            m_ubVerMajor = pInfo.GetByte("VerMajor");
            m_ubVerMinor = pInfo.GetByte("VerMinor");
            m_ubVerBuild = pInfo.GetByte("VerBuild");
            m_ubRevision = pInfo.GetByte("Revision");
            m_ulCount = pInfo.GetUInt32("PropCount");
            m_ulReserved = pInfo.GetUInt32("Reserved");
            m_strSerNum = pInfo.GetString("SerNumber");
        }

        // Constructor for full properties list
        public MDStreamHeader(int lPropCount, String strSerNum)
        {
            // Every header built through this constructor records these same four version bytes;
            // only the count and serial number come from the caller.
            m_ubVerMajor = 2;
            m_ubVerMinor = 0;
            m_ubVerBuild = 18;
            m_ubRevision = 6;
            // Without a checked context the cast wraps, so a count of -1 becomes 4294967295.
            m_ulCount = (uint)lPropCount;
            m_ulReserved = 0;
            m_strSerNum = strSerNum;
        }

        // Returns the number of properties in the list
        public uint GetCount()
        {
            return m_ulCount;
        }

        public virtual void GetObjectData(SerializationInfo pInfo, StreamingContext Context)
        {
            // Writes the same seven keys the restoring constructor reads; renaming any of them
            // breaks reading of streams already written.
            pInfo.AddValue("VerMajor", m_ubVerMajor);
            pInfo.AddValue("VerMinor", m_ubVerMinor);
            pInfo.AddValue("VerBuild", m_ubVerBuild);
            pInfo.AddValue("Revision", m_ubRevision);
            pInfo.AddValue("PropCount", m_ulCount);
            pInfo.AddValue("Reserved", m_ulReserved);
            pInfo.AddValue("SerNumber", m_strSerNum);
        }
    }
}
