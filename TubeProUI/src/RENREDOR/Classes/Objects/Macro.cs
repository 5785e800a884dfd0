using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using CSScriptLibrary;
using RENREDOR.Classes.Static;
using GUI;

namespace RENREDOR.Classes.Objects {
    /// <summary>
    /// Class for masters or macros, with the possibility to mix classified masters.
    /// </summary>
    [Serializable()]
    public class Macro : BaseVariable {
        /// <summary>
        /// Value of the Macro.
        /// </summary>
        public string Value;
        /// <summary>
        /// Actual result of the script.
        /// </summary>
        public double Result;
        /// <summary>
        /// Mathematical string describing the macro. Values are the names of masters inside square brackets.
        /// </summary>
        public string Script = "";
        /// <summary>
        /// Name of the data structure this macro works on.
        /// </summary>
        public string dataStructureName = "";

        /// <summary>
        /// String for formatting results.
        /// </summary>
        public string FormatString = "";
        /// <summary>
        /// Prefeix for results.
        /// </summary>
        public string PrefixString = "";
        /// <summary>
        /// Suffix for results.
        /// </summary>
        public string SuffixString = "";

        /// <summary>
        /// Constructor for macro/master.
        /// </summary>
        public Macro() {
            this.dataStructureName = "TubePro5TubeSection";
        }

        /// <summary>
        /// Constructor for macro/master.
        /// </summary>
        /// <param name="name">Name of the macro/master.</param>
        /// <param name="caption">Caption to display for the macro/master.</param>
        public Macro(string name, string caption) {
            this.Name = name;
            this.Caption = caption;
        }

        /// <summary>
        /// Overrides the Expression property from BaseVariable.
        /// </summary>
        public override string Expression {
            get {
                return Script;
            }
        }

        /// <summary>
        /// Return a duplicated macro/master from this one.
        /// </summary>
        public Macro Duplicate {
            get {
                Macro _d = new Macro();
                _d.Name = this.Name;
                _d.Script = this.Script;
                _d.BaseItem = this.BaseItem;
                _d.dataStructureName = this.dataStructureName;
                _d._caption = this._caption;
                _d.FormatString = this.FormatString;
                _d.PrefixString = this.PrefixString;
                _d.SuffixString = this.SuffixString;
                _d.Value = this.Value;
                _d.Result = this.Result;
                _d.Symbol = new GUI.Elements.Symbol();
                _d.Symbol.Shape = this.Symbol.Shape;
                _d.Symbol.Text = this.Symbol.Text;
                _d.Symbol.Color = this.Symbol.Color;
                _d.Symbol.Filled = this.Symbol.Filled;
                _d.NonClassifying = this.NonClassifying;
                _d.TextColor = this.TextColor;

                _d.Symbol.UpdateShape();


                return _d;
            }
        }
        
        /// <summary>
        /// Calculates the value of the macro.
        /// </summary>
        /// <param name="dataSource">Active data source.</param>
        public override void Calculate(DataSource dataSource) {
            try {
                string scriptString = this.Script;
                
                foreach (string counterName in dataSource.CounterNames()) {                    
                    scriptString = scriptString.Replace($"[{counterName}]", Convert.ToString(Convert.ToDouble(dataSource.GetCounterValue(counterName)), CultureInfo.InvariantCulture) + "f");
                }
                
                var eval = CSScript.Evaluator.Evaluate(scriptString + ";");
                this.Result = Convert.ToDouble(eval, CultureInfo.InvariantCulture);

                GUI.Parsing parse = new GUI.Parsing();

                this.Value = this.PrefixString + parse.FormatNumber(this.FormatString, this.Result.ToString()) + this.SuffixString;

                dataSource.SetMacroValue(this.Name, this.Value);
            } catch {
            }
        }

        /// <summary>
        /// Writes the macro/master to a data file in plain text.
        /// </summary>
        /// <param name="file">The destination file.</param>
        public override void WriteToFile(System.IO.StreamWriter file) {
            file.WriteLine("1.7");
            file.WriteLine(Name);
            file.WriteLine(Script);
            file.WriteLine(dataStructureName);
            file.WriteLine(this.FormatString);
            file.WriteLine(this.PrefixString);
            file.WriteLine(this.SuffixString);
            file.WriteLine(this.Value);
            file.WriteLine(this.Result.ToString(CultureInfo.InvariantCulture));
            file.WriteLine(this.Caption);
            file.WriteLine(this.Active);
            file.WriteLine(this.Count);
            file.WriteLine(this.TextColor.ToArgb());
        }

        /// <summary>
        /// Writes the macro/master to a data file in binary.
        /// </summary>
        /// <param name="file">The destination file.</param>
        public override void WriteToFile(System.IO.BinaryWriter file) {
            file.Write(1.7);
            FileHandlingFunctions.WriteString(file, this.Name);
            FileHandlingFunctions.WriteString(file, this.Script);
            FileHandlingFunctions.WriteString(file, this.dataStructureName);
            FileHandlingFunctions.WriteString(file, this.FormatString);
            FileHandlingFunctions.WriteString(file, this.PrefixString);
            FileHandlingFunctions.WriteString(file, this.SuffixString);
            FileHandlingFunctions.WriteString(file, this.Value);
            file.Write(this.Result);
            FileHandlingFunctions.WriteString(file, this.Caption);
            file.Write(this.Active);
            file.Write(this.Count);
        }

        /// <summary>
        /// Writes the macro to a binary file in a specific version.
        /// </summary>
        /// <param name="file">The destination file.</param>
        /// <param name="version">Version of the release.</param>
        public override void WriteToFile(BinaryWriter file, double version) {
            switch (version) {
                case 1.5:
                    file.Write(this.NonClassifying);
                    break;
                case 1.6:
                    this.Symbol.WriteToFile(file);
                    break;
                case 1.7:
                    file.Write(this.TextColor.ToArgb());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reas the macro/master from a binary file in a specific version.
        /// </summary>
        /// <param name="file">The source file.</param>
        /// <param name="version">Version of the release.</param>
        public override void ReadFromFile(BinaryReader file, double version) {
            switch (version) {
                case 1.5:
                    NonClassifying = file.ReadBoolean();
                    break;
                case 1.6:
                    Symbol.ReadFromFile(file);
                    break;
                case 1.7:
                    this.TextColor = Color.FromArgb(file.ReadInt32());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads the macro/master form a plain text file.
        /// </summary>
        /// <param name="file">Source file.</param>
        public override void ReadFromFile(System.IO.StreamReader file) {
            try {
                string version = file.ReadLine();
                Name = file.ReadLine();
                Script = file.ReadLine();
                dataStructureName = file.ReadLine();
                this.FormatString = file.ReadLine();
                this.PrefixString = file.ReadLine();
                this.SuffixString = file.ReadLine();
                this.Value = file.ReadLine();
                this.Result = Convert.ToDouble(file.ReadLine(), CultureInfo.InvariantCulture);
                if (Convert.ToSingle(version) >= 1.1) {
                    this.Caption = file.ReadLine();
                    this.Active = Convert.ToBoolean(file.ReadLine());
                }
                if (Convert.ToSingle(version) >= 1.4) {
                    this.Count = Convert.ToInt32(file.ReadLine());
                }
                if (Convert.ToSingle(version, CultureInfo.InvariantCulture) >= 1.7) {
                    this.TextColor = Color.FromArgb(Convert.ToInt32(file.ReadLine()));
                }
            } catch { }
        }

        /// <summary>
        /// Reads the macro/master form a binary file.
        /// </summary>
        /// <param name="file">Source file.</param>
        public override void ReadFromFile(System.IO.BinaryReader file) {
            try {
                double version = file.ReadDouble();
                Name = FileHandlingFunctions.ReadString(file);
                Script = FileHandlingFunctions.ReadString(file);
                dataStructureName = FileHandlingFunctions.ReadString(file);
                this.FormatString = FileHandlingFunctions.ReadString(file);
                this.PrefixString = FileHandlingFunctions.ReadString(file);
                this.SuffixString = FileHandlingFunctions.ReadString(file);
                this.Value = FileHandlingFunctions.ReadString(file);
                this.Result = file.ReadDouble();
                this.Caption = FileHandlingFunctions.ReadString(file);
                this.Active = file.ReadBoolean();
                if (version >= 1.4) {
                    this.Count = file.ReadInt32();
                }
            } catch { }
        }
    }

    /// <summary>
    /// Helper class for macros and the data source they belong to.
    /// </summary>
    [Serializable()]
    class MacroItem {
        /// <summary>
        /// Macro.
        /// </summary>
        public Macro macro;
        /// <summary>
        /// Data source.
        /// </summary>
        public DataSource dataSource;
    }
}
