/*
 * Base for legend variables that carry a name, caption, filter conditions and a symbol, with
 * identity, equality, hashing and sort order all taken from Index alone. Subclasses supply the
 * real behaviour by overriding Calculate, Expression, Duplicate and the BinaryWriter/BinaryReader
 * overloads. The path-based WriteToFile and ReadFromFile only open the file and hand the stream to
 * those overloads. BaseType reports Counter for Counter instances and Macro for every other
 * subtype.
 */
using RENREDOR.Classes.Static;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace RENREDOR.Classes.Objects
{
    [Serializable()]
    public class BaseVariable : IEquatable<BaseVariable>, IComparable<BaseVariable>
    {
        public bool NonClassifying;
        internal GUI.Legend.BaseItem BaseItem;
        public enum BaseTypeEnum
        {
            Counter,
            Macro
        }

        public GUI.Legend Owner;
        public string Conditions = "";
        public int Count;
        /// <summary>
        /// The only key used by Equals, GetHashCode and CompareTo, so two variables with the same
        /// Index count as equal even if every other field differs.
        /// </summary>
        public int Index { get; set; }
        public string _caption = "";
        public string Name = "";
        public GUI.Elements.Symbol Symbol = new GUI.Elements.Symbol();

        public bool Active = true;
        public Color TextColor = Color.Black;

        public override string ToString()
        {
            return "Index: " + Index + "   Name: " + Name;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            BaseVariable test = obj as BaseVariable;
            if (test == null)
            {
                return false;
            }
            return Equals(test);
        }

        public int SortByNameAscending(string name1, string name2)
        {

            return name1.CompareTo(name2);
        }

        /// <summary>
        /// Orders by Index alone, e.g. a variable with Index 2 sorts before one with Index 5
        /// whatever their names.
        /// </summary>
        public int CompareTo(BaseVariable comparePart)
        {
            // A null value means that this object is greater.
            if (comparePart == null)
                return 1;

            else
                return this.Index.CompareTo(comparePart.Index);
        }

        public override int GetHashCode()
        {
            return Index;
        }

        public bool Equals(BaseVariable other)
        {
            if (other == null)
                return false;
            return (this.Index.Equals(other.Index));

        }

        /// <summary>
        /// The base version returns the same instance, not a copy. Counter hides it with a new
        /// property, so a call made through a BaseVariable reference still reaches this version.
        /// </summary>
        public virtual BaseVariable Duplicate
        {
            get { return this; }
        }

        public virtual string Expression
        {
            get { return ""; }
        }

        public BaseTypeEnum BaseType
        {
            get
            {
                if (this is Counter)
                    return BaseTypeEnum.Counter;
                else
                    return BaseTypeEnum.Macro;
            }
        }

        public virtual string Caption
        {
            get
            {
                // Example: with _caption empty and Name "Pits", Caption returns "Pits". Setting
                // Caption to "" brings that fallback back.
                if (String.IsNullOrEmpty(_caption))
                {
                    return Name;
                }
                else
                {
                    return _caption;
                }
            }
            set
            {
                _caption = value;
            }
        }

        public virtual void Calculate(DataSource dataSource)
        {

        }

        public virtual void WriteToFile(string fileName)
        {
            try
            {
                // The data is written to a temporary file first and only then replaces any existing
                // file, and any error in writing is passed on to the caller.
                string tempName = fileName + ".tmp";
                // FileMode.CreateNew below fails when the temp file already exists, so a leftover
                // one is removed first.
                if (File.Exists(tempName))
                {
                    File.Delete(tempName);
                }
                using (BinaryWriter writer = new BinaryWriter(File.Open(tempName, FileMode.CreateNew)))
                {
                    WriteToFile(writer);
                }
                // The target is deleted before the move because File.Move does not overwrite an
                // existing file.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                File.Move(tempName, fileName);
            }
            catch
            {
                throw;
            }
        }

        public virtual void WriteToFile(StreamWriter file)
        {

        }

        public virtual void WriteToFile(BinaryWriter file)
        {
            

        }

        public void ReadFromFile(string fileName)
        {
            // Dispatches to the virtual BinaryReader overload, so a subclass override decides what
            // is read. The using block closes the stream even when that read throws.
            using (BinaryReader reader = new BinaryReader(File.Open(fileName, FileMode.Open)))
            {
                ReadFromFile(reader);
            }
        }

        public virtual void ReadFromFile(StreamReader file)
        {

        }

        public virtual void ReadFromFile(BinaryReader file)
        {

        }

        /// <summary>
        /// These versioned overloads are separate from any version number a subclass writes inside
        /// its own BinaryWriter overload. Counter's overrides switch on exact version values.
        /// </summary>
        public virtual void WriteToFile(BinaryWriter file, double version)
        {
        }

        public virtual void ReadFromFile(BinaryReader file, double version)
        {
        }
    }
}
