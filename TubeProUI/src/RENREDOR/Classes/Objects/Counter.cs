/*
 * Counts or aggregates the rows of a data source's reported table that match the filter
 * Conditions, and stores the result in the data source under the counter's Name. Calculate selects
 * rows with DataTable filter syntax and then applies ReturnType. Expression turns the same
 * Conditions from DevExpress criteria syntax into a DataSet where clause when they parse. The
 * BinaryWriter and BinaryReader overloads must keep fields in the same order, and the reader uses
 * the stored version number to skip fields that older files lack. The extra versioned overloads
 * each add a single field keyed on an exact version value.
 */
using RENREDOR.Classes.Static;
using DevExpress.Data.Filtering;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security;

namespace RENREDOR.Classes.Objects
{
    public class Counter : BaseVariable
    {
        /// <summary>
        /// Saved as its int value in files, so member order fixes the meaning of stored data.
        /// Calculate acts only on COUNT, AVERAGE, MIN, MAX and TOTAL; the other members set no
        /// value there.
        /// </summary>
        public enum ReturnTypeConstants
        {
            COUNT,
            AVERAGE,
            MIN,
            MAX,
            TOTAL,
            COUNTINSPECTED,
            AVERAGEINSPECTED,
            MININSPECTED,
            MAXINSPECTED,
            TOTALINSPECTED,
            COUNTALLTUBEDEFECTS
        }

        public ReturnTypeConstants ReturnType = ReturnTypeConstants.COUNT;
        public string dataStructureName = "";
        /// <summary>
        /// The column whose values AVERAGE, MIN, MAX and TOTAL aggregate; COUNT ignores it.
        /// </summary>
        public string ReturnColumnName = "";

        public Counter() : base()
        {
            try
            {
                dataStructureName = "TubePro5TubeSection";
            }
            catch
            {

            }
        }

        public override string Expression
        {
            get
            {
                // TryParse returns null when Conditions is not valid criteria text, and in that
                // case the raw string is returned unchanged.
                DevExpress.Data.Filtering.CriteriaOperator _cond = DevExpress.Data.Filtering.CriteriaOperator.TryParse(Conditions);
                if (_cond == null)
                {
                    return Conditions;
                }

                return CriteriaToWhereClauseHelper.GetDataSetWhere(_cond);
            }
        }

        public new Counter Duplicate
        {
            get {

                // Builds a new Counter with a fresh Symbol whose shape, text, colour and fill are
                // copied, so editing the copy's symbol leaves the original alone. Count is not
                // copied.
                Counter _dupCounter = new Counter();
                _dupCounter.Index = Index;
                _dupCounter.BaseItem = this.BaseItem;
                _dupCounter.Name = this.Name;
                _dupCounter.Active = this.Active;
                // The Caption getter falls back to Name when no caption is set, so the copy stores
                // that Name as an explicit caption.
                _dupCounter.Caption = this.Caption;
                _dupCounter.dataStructureName = this.dataStructureName;
                _dupCounter.ReturnType = this.ReturnType;
                _dupCounter.ReturnColumnName = this.ReturnColumnName;
                _dupCounter.Conditions = this.Conditions;
                _dupCounter.Symbol = new GUI.Elements.Symbol();
                _dupCounter.Symbol.Shape = this.Symbol.Shape;
                _dupCounter.Symbol.Text = this.Symbol.Text;
                _dupCounter.Symbol.Color = this.Symbol.Color;
                _dupCounter.Symbol.UpdateShape();
                _dupCounter.NonClassifying = this.NonClassifying;
                _dupCounter.Symbol.Filled = this.Symbol.Filled;
                _dupCounter.TextColor = this.TextColor;
                return _dupCounter;
        }
        }

        public override void Calculate(DataSource dataSource)
        {

            try
            {

                // DataTable.Select uses DataTable filter syntax, and empty Conditions select every
                // row.
                DataRow[] _rows = dataSource.ReportedTable().Select(Conditions);
                double _sngValue = 0;

                switch (ReturnType)
                {
                    case ReturnTypeConstants.COUNT:
                        dataSource.SetCounterValue(Name, _rows.Length);
                        break;
                    case ReturnTypeConstants.AVERAGE:
                        foreach (DataRow r in _rows)
                            _sngValue += Convert.ToDouble(r[ReturnColumnName], System.Globalization.CultureInfo.InvariantCulture);
                        // Example: values 2, 4 and 9 give 15 / 3 = 5. With no matching rows this
                        // is 0 / 0, so NaN is stored.
                        dataSource.SetCounterValue(Name, _sngValue / _rows.Length);
                        break;
                    case ReturnTypeConstants.MIN:
                        // Seeds from the first row. With no matching rows the indexing throws, and
                        // the catch leaves no value set. Example: 2, 4 and 9 give 2 here and 9 for
                        // MAX.
                        _sngValue = Convert.ToDouble(_rows[0][ReturnColumnName], System.Globalization.CultureInfo.InvariantCulture);
                        foreach (DataRow r in _rows)
                            {
                            _sngValue = Math.Min(_sngValue, Convert.ToDouble(r[ReturnColumnName], System.Globalization.CultureInfo.InvariantCulture));
                        }
                        dataSource.SetCounterValue(Name, _sngValue);
                        break;
                    case ReturnTypeConstants.MAX:
                        _sngValue = Convert.ToDouble(_rows[0][ReturnColumnName], System.Globalization.CultureInfo.InvariantCulture);
                        foreach (DataRow r in _rows)
                            {
                            _sngValue = Math.Max(_sngValue, Convert.ToDouble(r[ReturnColumnName], System.Globalization.CultureInfo.InvariantCulture));
                        }
                        dataSource.SetCounterValue(Name, _sngValue);
                        break;
                    // Example: 2, 4 and 9 give 15. With no matching rows, 0 is stored.
                    case ReturnTypeConstants.TOTAL:
                        foreach (DataRow r in _rows)
                            _sngValue += Convert.ToDouble(r[ReturnColumnName], System.Globalization.CultureInfo.InvariantCulture);
                        dataSource.SetCounterValue(Name, _sngValue);
                        break;
                }
            }
            catch { }
        }
        
        public override void WriteToFile(BinaryWriter file)
        {
            // The reader gates Symbol on 1.3, Count on 1.4 and TextColor on 1.5, so any field
            // appended here needs a matching version check there.
            double _version = 1.5;
            file.Write(_version);
            FileHandlingFunctions.WriteString(file, Name);
            FileHandlingFunctions.WriteString(file, Conditions);
            FileHandlingFunctions.WriteString(file, dataStructureName);
            FileHandlingFunctions.WriteString(file, ReturnColumnName);
            int x = (int)ReturnType;
            file.Write(x);
            // A fixed int that ReadFromFile reads and discards; it only keeps the field layout in
            // step.
            file.Write(123);
            FileHandlingFunctions.WriteString(file, Caption);
            file.Write(Active);
            Symbol.WriteToFile(file);
            file.Write(Count);
            file.Write(TextColor.ToArgb());
        }

        public override void ReadFromFile(BinaryReader file)
        {
            // Any read error is swallowed. Fields read before the failure keep their new values
            // and the rest stay unchanged.
            try
            {
            // Example: a file stored at 1.3 carries Symbol but not Count or TextColor, so those
            // two keep their current values.
            double _versionToLoad = file.ReadDouble();

            Name = FileHandlingFunctions.ReadString(file);
            Conditions = FileHandlingFunctions.ReadString(file);
            dataStructureName = FileHandlingFunctions.ReadString(file);
            ReturnColumnName = FileHandlingFunctions.ReadString(file);
            int x = file.ReadInt32();
            ReturnType = (ReturnTypeConstants)x;
            file.ReadInt32();
            Caption = FileHandlingFunctions.ReadString(file);
            Active = file.ReadBoolean();
            if (_versionToLoad >= 1.3)
            {
                Symbol.ReadFromFile(file);
            }
            if (_versionToLoad >= 1.4)
            {
                Count = file.ReadInt32();
            }
                if (_versionToLoad >= 1.5)
                {
                    TextColor = Color.FromArgb(file.ReadInt32());
                }

            }
            catch
            { }
        }

        public override void WriteToFile(BinaryWriter file, double version)
        {
            // Matches exact double values only, so any version other than 1.5 or 1.7 writes
            // nothing. The reader below must be called with the same version to stay in step.
            switch (version)
            {
                case 1.5:
                    file.Write(NonClassifying);
                    break;
                case 1.7:
                    file.Write(TextColor.ToArgb());
                    break;
            }
        }

        public override void ReadFromFile(BinaryReader file, double version)
        {
            switch (version)
            {
                case 1.5:
                    NonClassifying = file.ReadBoolean();
                    break;
                case 1.7:
                    TextColor = Color.FromArgb(Convert.ToInt32(file.ReadInt32()));
                    break;
            }
        }
    }

}
