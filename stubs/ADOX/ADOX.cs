// Stand-in for the ADOX COM library (Jet catalog): the Jet database engine behind it is not on this machine. The Columns interface stands in TubeProUI/src/ADOX/Columns.cs.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ADOX
{
    public enum DataTypeEnum
    {
        adVarWChar = 202
    }

    public interface _Collection
    {
    }

    /// <summary>
    /// Creates a database file through the Jet provider, which this machine does not have: Create
    /// fails the way a machine without the provider does.
    /// </summary>
    public class Catalog
    {
        public object Create(string ConnectString)
        {
            throw new COMException("Provider cannot be found: the Jet database engine is not installed. (" + ConnectString + ")");
        }
    }

    /// <summary>
    /// A table definition. Columns is the Columns collection of TubeProUI/src/ADOX/Columns.cs as
    /// its callers use it; it keeps the appended columns.
    /// </summary>
    public class Table
    {
        public dynamic Columns { get; } = new ColumnCollection();

        public class ColumnCollection : _Collection
        {
            public readonly List<KeyValuePair<string, DataTypeEnum>> Items = new List<KeyValuePair<string, DataTypeEnum>>();

            public void Append(object Item, DataTypeEnum Type = DataTypeEnum.adVarWChar, int DefinedSize = 0)
            {
                Items.Add(new KeyValuePair<string, DataTypeEnum>(Item.ToString(), Type));
            }
        }
    }
}
