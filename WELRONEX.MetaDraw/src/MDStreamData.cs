/*
 * Serializable name and value pair, written under the short keys N and V through ISerializable.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace WELRONEX.MetaDraw
{
    [Serializable]
    class MDStreamData : ISerializable
    {
        private String m_strName;
        private object m_objValue;

        /// <summary>
        /// The formatter calls this constructor to restore the pair; its keys must match those in
        /// GetObjectData, or existing streams fail to load.
        /// </summary>
        private MDStreamData(SerializationInfo pInfo, StreamingContext Context)
        {
            m_strName = pInfo.GetString("N");
            // The value is stored as object, so its runtime type must itself be serializable for
            // the pair to be written.
            m_objValue = pInfo.GetValue("V", typeof (object));
        }

        public MDStreamData(String strName, object objValue)
        {
            m_strName = strName;
            m_objValue = objValue;
        }

        public String Name()
        {
            return m_strName;
        }

        public object Value()
        {
            return m_objValue;
        }

        public virtual void GetObjectData(SerializationInfo pInfo,
          StreamingContext Context)
        {
            pInfo.AddValue("N", m_strName);
            pInfo.AddValue("V", m_objValue);
        }
    }
}
