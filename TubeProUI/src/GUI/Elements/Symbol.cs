/*
 * Holds one drawable symbol (shape, fill, colour, position, size limits and the images drawn from
 * it) and saves or loads it as a versioned binary record. UpdateShape asks a Shapes instance to
 * draw the metafile Image. The Bitmap property turns that metafile into a bitmap the first time it
 * is read and keeps it until the next UpdateShape. WriteToFile and ReadFromFile must handle fields
 * in the same order. Reset disposes the images.
 */
#region

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using WELRONEX.MetaDraw;
using RENREDOR.Classes.Static;

#endregion

namespace GUI.Elements
{
    public class Symbol
    {
        /// <summary>
        /// Outline (NF) variants sit exactly 21 places after their filled forms. For example,
        /// Circle is 1 and CircleNF is 22. The save format depends on this spacing, so inserting or
        /// reordering members breaks existing files.
        /// </summary>
        public enum SymbolShape
        {
            None,
            Circle,
            Square,
            Cross,
            ImageRegion,
            Triangle,
            Pentagon,
            Star,
            Octagon,
            Hexagon,
            VertHalfCircle,
            HorzHalfCircle,
            QuarterCircle,
            DoubleQuarterCircle,
            CircleInRectangle,
            CircleInCircle,
            CrossInCircle,
            Rectangle,
            EquilateralTriangle,
            HorzIntersection,
            DiagIntersection,
            Bitmap,
            CircleNF,
            SquareNF,
            CrossNF,
            ImageRegionNF,
            TriangleNF,
            PentagonNF,
            StarNF,
            OctagonNF,
            HexagonNF,
            VertHalfCircleNF,
            HorzHalfCircleNF,
            QuarterCircleNF,
            DoubleQuarterCircleNF,
            CircleInRectangleNF,
            CircleInCircleNF,
            CrossInCircleNF,
            RectangleNF,
            EquilateralTriangleNF,
            HorzIntersectionNF,
            DiagIntersectionNF,
            FontSymbol
        }

        /// <summary>
        /// Backing cache for the Bitmap property. UpdateShape sets it to null so it is rebuilt from
        /// the new Image.
        /// </summary>
        private Bitmap _bitmap;
        public Color Color = Color.White;
        public Bitmap DisplayBitmap;
        public SymbolShape DisplayShape = SymbolShape.Circle;
        public int EndSize = 40;
        public bool Filled = true;
        public int Height = 10;
        public int Index;
        public int IncrementSize = 5;
        public Metafile Image;
        private Shapes _shapes = new Shapes();
        public SymbolShape Shape = SymbolShape.Circle;
        public int StartSize = 20;
        public string Text = "";
        public bool Visible = true;
        public int Width = 10;
        public int X;
        public int Y;
        public string Description = "";
        public bool LimitMaxSize;
        public bool LimitMinSize;
        public int MaxSize;
        public int MinSize;
        public string Name = "";
        public bool UseSizeRange;
        public bool IsIntersecting;
        internal Bitmap TransparentBitmap;
        private bool _readFailed;

        public Symbol()
        {
        }

        /// <summary>
        /// Names the symbol after the enum member. Cross is the only shape that gets black instead
        /// of the white default.
        /// </summary>
        public Symbol(SymbolShape shape)
        {
            try
            {
                Shape = shape;
                Name = shape.ToString();
                if (shape == SymbolShape.Cross) Color = Color.Black;
            }
            catch
            {
            }
        }

        public Bitmap Bitmap
        {
            get
            {
                // The bitmap is made only when nothing is cached yet and a metafile exists. With
                // no Image the getter returns null.
                if (_bitmap == null && Image != null)
                {
                    _bitmap = (Bitmap)new ImageHandling().ResizeImage(Image, 16);
                }

                return _bitmap;
            }
            set { _bitmap = value; }
        }

        public Symbol Duplicate
        {
            get
            {
                // Copies only text, name, colour, shape and fill. Position, size limits and
                // display settings return to their defaults, and UpdateShape then draws a new
                // Image for the copy.
                var ret = new Symbol { Text = Text, Name = Name, Color = Color, Shape = Shape, Filled = Filled };
                ret.UpdateShape();
                return ret;
            }
        }


        public void WriteToFile(BinaryWriter file)
        {
            // The writer always stamps the newest version. ReadFromFile uses this number to decide
            // which trailing fields are present.
            double version = 1.03;
            file.Write(version);
            file.Write(Index);
            if (Filled)
                file.Write((int)Shape);
            else
            {
                // Outline shapes are saved as their NF code. For example, an unfilled Square (2)
                // is written as 23.
                file.Write(21 + (int)Shape);
            }

            FileHandlingFunctions.WriteString(file, Text);
            FileHandlingFunctions.WriteString(file, Name);
            // The colour is stored as its ARGB integer in text form, and ReadFromFile parses it
            // back with Convert.ToInt32.
            FileHandlingFunctions.WriteString(file, Color.ToArgb().ToString());
            file.Write(X);
            file.Write(Y);
            file.Write(Width);
            file.Write(Height);
            file.Write(LimitMaxSize);
            file.Write(LimitMinSize);
            file.Write(MaxSize);
            file.Write(MinSize);
            // Reading the Bitmap property here may first build the bitmap from Image.
            file.WriteBytes(Bitmap.ImageToByteArray());

            file.Write(UseSizeRange);
            file.Write(StartSize);
            file.Write(EndSize);
            file.Write(IncrementSize);
            file.Write(Visible);
            file.Write((int)DisplayShape);
            file.WriteBytes(DisplayBitmap.ImageToByteArray());
        }

        public void ReadFromFile(BinaryReader file)
        {
            _readFailed = false;
            try
            {
                var version = file.ReadDouble();
                Index = file.ReadInt32();
                Shape = (SymbolShape)file.ReadInt32();
                // Undoes the NF encoding, so a stored 23 becomes Square with Filled false.
                // FontSymbol (42) is left alone even though it is above 21. When the code is not
                // an NF code, Filled keeps the value the instance already had.
                if ((int)Shape > 21 && Shape != SymbolShape.FontSymbol)
                {
                    Filled = false;
                    Shape = (SymbolShape)((int)Shape - 21);
                }

                Text = FileHandlingFunctions.ReadString(file);
                Name = FileHandlingFunctions.ReadString(file);
                var c = FileHandlingFunctions.ReadString(file);
                Color = Color.FromArgb(Convert.ToInt32(c));
                X = file.ReadInt32();
                Y = file.ReadInt32();
                Width = file.ReadInt32();
                Height = file.ReadInt32();

                LimitMaxSize = file.ReadBoolean();
                LimitMinSize = file.ReadBoolean();
                MaxSize = file.ReadInt32();
                MinSize = file.ReadInt32();

                Bitmap = (Bitmap)file.ReadBytes().ByteArrayToImage();

                // Records older than 1.01 end before these fields, so the fields keep their
                // current values.
                if (version >= 1.01)
                {
                    UseSizeRange = file.ReadBoolean();
                    StartSize = file.ReadInt32();
                    EndSize = file.ReadInt32();
                    IncrementSize = file.ReadInt32();
                }

                if (version >= 1.02) Visible = file.ReadBoolean();

                if (version >= 1.03)
                {
                    DisplayShape = (SymbolShape)file.ReadInt32();
                    DisplayBitmap = (Bitmap)file.ReadBytes().ByteArrayToImage();
                }
            }
            catch
            {
                _readFailed = true;
            }
        }

        public bool WriteToFile(string filename)
        {
            // FileMode.Create replaces an existing file. Errors from opening or writing the file
            // are not caught, so the method either throws or returns true.
            using (var fs = new BinaryWriter(File.Open(filename, FileMode.Create)))
            {
                WriteToFile(fs);
            }
            return true;
        }

        public bool ReadFromFile(string filename)
        {
            using (var fs = new BinaryReader(File.Open(filename, FileMode.Open)))
            {
                ReadFromFile(fs);
            }
            // Reports success only when the stream reader finished without an exception. Errors
            // from opening the file still propagate to the caller.
            return !_readFailed;
        }


        public void UpdateShape()
        {
            try
            {
                // Passing null gives Shapes no MetaDraw context. If drawing throws, the previous
                // Image and cached bitmap stay in place.
                Image = _shapes.GetShape(this, null);
                _bitmap = null;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same as the parameterless overload, except that Shapes receives the given MetaDraw.
        /// </summary>
        public void UpdateShape(MetaDraw md)
        {
            try
            {
                Image = _shapes.GetShape(this, md);
                _bitmap = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the images but keeps the references. Assign new images or call UpdateShape
        /// before drawing this symbol again.
        /// </summary>
        internal void Reset()
        {
            try
            {
                if (_bitmap != null) _bitmap.Dispose();
                if (Image != null) Image.Dispose();
                if (DisplayBitmap != null) DisplayBitmap.Dispose();
            }
            catch
            {
            }
        }
    }
}
