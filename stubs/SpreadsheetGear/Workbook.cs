// Stand-in for SpreadsheetGear (SpreadsheetGear: Factory, IWorkbookSet, IWorkbook, ISheet): an in-memory workbook kept by NPOI, which reads and writes the .xls/.xlsx files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NpoiWorkbook = NPOI.SS.UserModel.IWorkbook;

namespace SpreadsheetGear
{
    public enum FileFormat
    {
        Excel8
    }

    public interface IRange
    {
    }

    public interface ISheet
    {
        string Name { get; }
    }

    public interface ISheets : IEnumerable
    {
        int Count { get; }
        ISheet this[int index] { get; }
    }

    public interface IWorkbook
    {
        ISheets Sheets { get; }
        void SaveAs(string filename, FileFormat fileFormat);
    }

    public interface IWorkbooks
    {
        IWorkbook Add();
        IWorkbook Open(string filename);
    }

    public interface IWorkbookSet
    {
        IWorkbooks Workbooks { get; }
    }

    public static class Factory
    {
        public static IWorkbookSet GetWorkbookSet()
        {
            return new WorkbookSet();
        }

        /// <summary>
        /// The culture argument is ignored in this stub, which opens the file just as Open does;
        /// SpreadsheetGear's GetWorkbook uses that culture for the new workbook set.
        /// </summary>
        public static IWorkbook GetWorkbook(string filename, CultureInfo cultureInfo)
        {
            return GetWorkbookSet().Workbooks.Open(filename);
        }
    }

    internal class WorkbookSet : IWorkbookSet, IWorkbooks
    {
        private readonly List<Workbook> workbooks = new List<Workbook>();

        public IWorkbooks Workbooks => this;

        public IWorkbook Add()
        {
            HSSFWorkbook book = new HSSFWorkbook();
            book.CreateSheet("Sheet1");
            return Keep(new Workbook(book));
        }

        /// <summary>
        /// Reads the whole file into memory, so the file may be deleted once this returns.
        /// </summary>
        public IWorkbook Open(string filename)
        {
            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(filename)))
            {
                return Keep(new Workbook(WorkbookFactory.Create(stream)));
            }
        }

        private Workbook Keep(Workbook workbook)
        {
            workbooks.Add(workbook);
            return workbook;
        }
    }

    internal class Workbook : IWorkbook, ISheets
    {
        internal NpoiWorkbook Book;

        public Workbook(NpoiWorkbook book)
        {
            Book = book;
        }

        public ISheets Sheets => this;

        public int Count => Book.NumberOfSheets;

        public ISheet this[int index] => new Worksheet(Book.GetSheetAt(index));

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        /// <summary>
        /// Writes the workbook as an Excel 97-2003 file; a workbook read from an .xlsx has its
        /// sheets' values and formulas copied into one first.
        /// </summary>
        public void SaveAs(string filename, FileFormat fileFormat)
        {
            // The fileFormat argument is ignored here. For an .xlsx source only numeric, boolean,
            // formula and string cells are carried over, so in this stub cell formats, styles and
            // merged regions are lost and error cells become blank, whereas SpreadsheetGear saves
            // the whole workbook.
            NpoiWorkbook target = Book is HSSFWorkbook ? Book : CopyValues(Book, new HSSFWorkbook());
            using (MemoryStream stream = new MemoryStream())
            {
                target.Write(stream, false);
                File.WriteAllBytes(filename, stream.ToArray());
            }
            Book = target;
        }

        private static NpoiWorkbook CopyValues(NpoiWorkbook source, NpoiWorkbook target)
        {
            for (int s = 0; s < source.NumberOfSheets; s++)
            {
                NPOI.SS.UserModel.ISheet from = source.GetSheetAt(s);
                NPOI.SS.UserModel.ISheet to = target.CreateSheet(from.SheetName);
                foreach (IRow row in from)
                {
                    IRow newRow = to.CreateRow(row.RowNum);
                    foreach (ICell cell in row)
                    {
                        ICell newCell = newRow.CreateCell(cell.ColumnIndex);
                        switch (cell.CellType)
                        {
                            case CellType.Numeric:
                                newCell.SetCellValue(cell.NumericCellValue);
                                break;
                            case CellType.Boolean:
                                newCell.SetCellValue(cell.BooleanCellValue);
                                break;
                            case CellType.Formula:
                                newCell.SetCellFormula(cell.CellFormula);
                                break;
                            case CellType.String:
                                newCell.SetCellValue(cell.StringCellValue);
                                break;
                        }
                    }
                }
            }
            return target;
        }
    }

    internal class Worksheet : ISheet
    {
        internal readonly NPOI.SS.UserModel.ISheet Sheet;

        public Worksheet(NPOI.SS.UserModel.ISheet sheet)
        {
            Sheet = sheet;
        }

        public string Name => Sheet.SheetName;
    }
}

namespace SpreadsheetGear.Shapes
{
    public interface IShape
    {
    }

    public enum Placement
    {
    }
}

namespace SpreadsheetGear.CustomFunctions
{
    public enum Volatility
    {
        Invariant,
        Volatile
    }

    public enum ValueType
    {
        Number
    }

    public interface IArguments
    {
        string GetText(int argument);
    }

    public interface IValue
    {
        string Text { get; set; }
    }

    /// <summary>
    /// A worksheet function that formulas call by Name.
    /// </summary>
    public abstract class Function
    {
        protected Function(string name, Volatility volatility, ValueType valueType)
        {
            Name = name;
            Volatility = volatility;
            ValueType = valueType;
        }

        public string Name { get; }
        public Volatility Volatility { get; }
        public ValueType ValueType { get; }

        public abstract void Evaluate(IArguments arguments, IValue result);
    }
}
