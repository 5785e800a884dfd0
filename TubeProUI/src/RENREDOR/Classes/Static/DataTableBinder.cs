using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

namespace RENREDOR.Classes.Static
{
    /// <summary>
    /// Binder for the BinaryFormatter that reads a saved DataTable, or the shared data's
    /// dictionary of tables: it lets through only the types such a stream holds and refuses any
    /// other type with a SerializationException.
    /// </summary>
    public class DataTableBinder : SerializationBinder
    {
        private static readonly Dictionary<string, Type> allowed = new Dictionary<string, Type>();

        static DataTableBinder()
        {
            foreach (Type t in new[] { typeof(DataTable), typeof(PropertyCollection), typeof(MappingType), typeof(SerializationFormat), typeof(DataSetDateTime),
                typeof(ArrayList), typeof(BitArray), typeof(Hashtable), typeof(Version), typeof(object).Assembly.GetType("System.UnitySerializationHolder"), typeof(System.Drawing.Color),
                typeof(Dictionary<string, DataTable>), typeof(KeyValuePair<string, DataTable>), EqualityComparer<string>.Default.GetType() })
            {
                allowed[t.FullName] = t;
            }
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type t;
            if (allowed.TryGetValue(typeName, out t))
            {
                return t;
            }
            throw new SerializationException("A data table stream may not hold " + typeName + ".");
        }
    }
}
