/*
 * Base type for document objects whose named values live in a BaseProperties collection, with
 * Name, Description, IconName and Type all read through it. Each object can hold a list of
 * PageImage entries, each owning an image and a cached thumbnail, and Dispose releases these
 * together with the properties. File-name entry points for persistence open a stream and pass it
 * to empty virtual overloads for subclasses to fill. WriteBaseMembers and ReadBaseMembers store
 * the crop settings and folder index in a fixed order. Equality and sorting compare by Name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace GUI
{
    [Serializable()]
    public class BaseObject : IEquatable<BaseObject>, IComparable<BaseObject>, IDisposable
    {
        private string _iconName = "";

        public bool Hidden;
        public int Tag;

        private bool _reportImageWasUpdated;

        /// <summary>
        /// Held only as a reference; Dispose sets it to null without disposing the form.
        /// </summary>
        public System.Windows.Forms.Form RenderForm;
        /// <summary>
        /// Backing list for PageImages; starts empty, DisposePageImages replaces it with a new
        /// list, and Dispose finally sets it to null.
        /// </summary>
        private List<PageImage> _PageImages = new List<PageImage>();

        /// <summary>
        /// CropMode, the four crop integers and FolderIndex are written and read in this order by
        /// WriteBaseMembers and ReadBaseMembers.
        /// </summary>
        public PageCropping CropMode;
        public int CropTop;
        public int CropLeft;
        public int CropWidth;
        public int CropHeight;

        public int FolderIndex = 0;

        public class BaseFolder
        {
            public int index = 0;
            public string Name = "";
            public string Description = "";
            public BaseFolder()
            {
            }
        }

        /// <summary>
        /// Holds every named value of the object; Name, Description, Type, PropertyValue and
        /// GetCloudXMLString all read from it.
        /// </summary>
        public BaseProperties BaseProperties = new BaseProperties(null);
        public string IconName
        {
            // An empty stored icon name falls back to the owner type reported by BaseProperties,
            // so assigning "" restores that default.
            get
            {
                if (_iconName == "")
                {
                    return BaseProperties.OwnerType();
                }
                else
                {
                    return _iconName;
                }
            }
            set
            {
                _iconName = value;
            }
        }

        public virtual bool ReportImageWasUpdated
        {
            get
            {
                return _reportImageWasUpdated;
            }
            set
            {
                _reportImageWasUpdated = value;
            }
        }

        public virtual bool CurrentInMainReport { get; set; } = false;
        /// <summary>
        /// Swaps in a new empty list without disposing the old entries; Dispose disposes each image
        /// first and then calls this.
        /// </summary>
        public virtual void DisposePageImages()
        {
            try
            {
                _PageImages = new List<PageImage>();
            }
            catch
            {
            }
        }
        public virtual string Type
        {
            get
            {
                // Any exception from BaseProperties yields an empty string instead of propagating.
                try
                {
                    return BaseProperties.OwnerType();
                }
                catch
                {
                    return "";
                }
            }
        }

        public int Index { get; set; } = 0;
        public override string ToString()
        {
            return base.ToString() + "|Index:" + Index + "|Name: " + Name;
        }

        public int SortByNameAscending(string name1, string name2)
        {
            return name1.CompareTo(name2);
        }

        public int CompareTo(BaseObject comparePart)
        {

            // A null value means that this object is greater.
            if (comparePart == null)
                return 1;

            else
            {
                // Ordering uses Name only, through string.CompareTo, so two objects with equal
                // names compare as 0 even when their Index differs.
                return Name.CompareTo(comparePart.Name);
            }
        }

        public override int GetHashCode()
        {
            return Index;
        }

        /// <summary>
        /// Determines whether the other object has the same name.
        /// </summary>
        /// <param name="other">The other object.</param>
        public bool Equals(BaseObject other)
        {
            if (other == null) return false;
            return (this.Name.Equals(other.Name));
        }

        #region "Images"
        /// <summary>
        /// The base version renders nothing and only sets both report-image flags to true;
        /// skipGraphics is not read here, and subclasses override this to fill PageImages.
        /// </summary>
        public virtual void GeneratePageImages(bool skipGraphics = false)
        {
            ReportImageUpToDate = true;
            ReportImageWasUpdated = true;
        }


        #region "PageImageClass"
        /// <summary>
        /// One rendered page of a BaseObject, numbered by Index (1 unless set), which owns its
        /// Image and the cached thumbnail.
        /// </summary>
        public class PageImage : IDisposable
        {
            public string Text;
            public BaseObject BaseObject;

            public int Index = 1;

            private Image _image;
            private Image _thumbnail;

            public int Tag;

            public string Description;

            public Image Image
            {
                get
                {
                    return _image;
                }
                set
                {
                    // A new image disposes the previous one and drops the cached thumbnail, so
                    // Thumbnail rebuilds from the new image on its next call.
                    try
                    {
                        if (_image != null)
                            _image.Dispose();
                    }
                    catch
                    {
                    }

                    _image = value;
                    _thumbnail = null;
                }
            }

            /// <summary>
            /// The page image scaled to fit a square of the given size, kept until the image or
            /// the size changes.
            /// </summary>
            public Image Thumbnail(int size)
            {
                // The cache is reused while its longer side equals size: a cached 128x96 thumbnail
                // serves Thumbnail(128), while Thumbnail(64) rebuilds it.
                if (_thumbnail == null || Math.Max(_thumbnail.Width, _thumbnail.Height) != size)
                    _thumbnail = SectionUtilities.ResizeImage(Image, new Size(size, size), true);
                return _thumbnail;
            }

            public Bitmap BitmapImage
            {
                get
                {
                    // Each read draws Image into a new 32-bit RGB bitmap of the same size, so the
                    // caller owns the result; a null Image or a drawing failure returns null.
                    try
                    {
                        var outputBitmap = new Bitmap(Image.Width, Image.Height, PixelFormat.Format32bppRgb);

                        using (var graphics = Graphics.FromImage(outputBitmap))
                        {
                            graphics.DrawImage(Image, new Rectangle(0, 0, outputBitmap.Width, outputBitmap.Height));
                        }

                        return outputBitmap;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            public PageImage(int _index, BaseObject _baseObject)
            {
                Index = _index;
                BaseObject = _baseObject;
            }

            /// <summary>
            /// Assigns through the Image property, so the setter's thumbnail reset runs.
            /// </summary>
            public PageImage(int _index, BaseObject _baseObject, Image _image)
            {
                Index = _index;
                BaseObject = _baseObject;
                Image = _image;
            }
            /// <summary>
            /// Releases both images and detaches the owner, swallowing exceptions so a caller
            /// looping over pages is not interrupted.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    if (_image != null)
                        _image.Dispose();
                    if (_thumbnail != null)
                        _thumbnail.Dispose();
                    BaseObject = null;
                }
                catch
                {
                }

            }
        }
        #endregion

        public virtual List<PageImage> PageImages
        {
            get
            {
                return _PageImages;
            }
            set
            {
                _PageImages = value;
            }
        }
        #endregion

        #region "Properties"
        public enum PageCropping
        {
            None = 0,
            FitContents = 1,
            ByCoords = 2
        }


        public virtual string Name
        {
            get
            {
                // Each read marks the NAME property hidden, which keeps it out of
                // GetCloudXMLString because that method skips hidden properties.
                BaseProperties.CustomProperty("NAME", true).Hidden = true;
                return BaseProperties.CustomProperty("NAME", true).Value;
            }
            set
            {
                BaseProperties.CustomProperty("NAME", true).Value = value;

            }
        }

        public string Description
        {
            get
            {
                return BaseProperties.CustomProperty("Description", true).Value;
            }
            set
            {
                BaseProperties.CustomProperty("Description", true).Value = value;
            }
        }
        public virtual bool ContentsChanged { get; set; }
        public virtual bool ReportImageUpToDate { get; set; } = false;
        #endregion

        #region "File functions"
        /// <summary>
        /// Deletes any existing file, creates it anew and passes the writer to the virtual
        /// WriteToFile(BinaryWriter); the base version of that writes nothing, leaving an empty
        /// file.
        /// </summary>
        public virtual void WriteToFile(string fileName)
        {
            if (File.Exists(fileName))
                File.Delete(fileName);

            BinaryWriter file;
            file = new BinaryWriter(File.Open(fileName, FileMode.CreateNew));
            WriteToFile(file);
            file.Close();
        }

        /// <summary>
        /// Opens an existing file, where a missing file throws, and passes the reader to the
        /// virtual ReadFromFile(BinaryReader), which reads nothing in this base class.
        /// </summary>
        public virtual void ReadFromFile(string fileName)
        {
            BinaryReader file;
            file = new BinaryReader(File.Open(fileName, FileMode.Open));
            ReadFromFile(file);
            file.Close();
        }


        /// <summary>
        /// These overloads are empty hooks; each has an effect only when a subclass overrides it.
        /// </summary>
        public virtual void WriteToFile(StreamWriter file)
        {
        }

        public virtual void ReadFromFile(StreamReader file)
        {
        }

        public virtual void WriteToFile(BinaryWriter file, double version)
        {
        }

        public virtual void ReadFromFile(BinaryReader file, double version)
        {
        }

        public virtual void WriteToFile(BinaryWriter file)
        {
        }

        public virtual void ReadFromFile(BinaryReader file)
        {
        }

        public virtual void WriteToFile(string fileName, bool writeStructureOnly)
        {
        }

        public virtual void ReadFromFile(string fileName, bool writeStructureOnly)
        {
        }

        public virtual void WriteToFile(StreamWriter file, bool writeStructureOnly)
        {
        }

        public virtual void ReadFromFile(StreamReader file, bool writeStructureOnly)
        {

        }

        public virtual void WriteToFile(BinaryWriter file, bool writeStructureOnly)
        {
        }

        public virtual void ReadFromFile(BinaryReader file, bool writeStructureOnly)
        {
        }

        public virtual void SetupView()
        {
        }

        /// <summary>
        /// Writes one value per line: CropMode as its int, then CropTop, CropLeft, CropWidth,
        /// CropHeight and FolderIndex.
        /// </summary>
        public void WriteBaseMembers(StreamWriter file)
        {
            file.WriteLine(Convert.ToInt32(CropMode));
            file.WriteLine(CropTop);
            file.WriteLine(CropLeft);
            file.WriteLine(CropWidth);
            file.WriteLine(CropHeight);

            file.WriteLine(FolderIndex);
        }
        public void WriteBaseMembers(BinaryWriter file)
        {
            // Same six values as the text form, each as a 4-byte integer, 24 bytes in all.
            file.Write(Convert.ToInt32(CropMode));
            file.Write(CropTop);
            file.Write(CropLeft);
            file.Write(CropWidth);
            file.Write(CropHeight);

            file.Write(FolderIndex);
        }
        public void ReadBaseMembers(StreamReader file)
        {
            // Reads the six lines back in write order; at end of stream ReadLine returns null,
            // which Convert.ToInt32 turns into 0, and any int is stored in CropMode as is.
            CropMode = (PageCropping)(Convert.ToInt32(file.ReadLine()));
            CropTop = Convert.ToInt32(file.ReadLine());
            CropLeft = Convert.ToInt32(file.ReadLine());
            CropWidth = Convert.ToInt32(file.ReadLine());
            CropHeight = Convert.ToInt32(file.ReadLine());

            FolderIndex = Convert.ToInt32(file.ReadLine());
        }

        public void ReadBaseMembers(BinaryReader file)
        {
            // Must mirror WriteBaseMembers(BinaryWriter); reading past the end throws
            // EndOfStreamException.
            CropMode = (PageCropping)file.ReadInt32();
            CropTop = file.ReadInt32();
            CropLeft = file.ReadInt32();
            CropWidth = file.ReadInt32();
            CropHeight = file.ReadInt32();

            FolderIndex = file.ReadInt32();
        }

        /// <summary>
        /// Any exception from the lookup yields an empty string.
        /// </summary>
        public virtual string PropertyValue(string name)
        {
            try
            {
                return BaseProperties.CustomProperty(name, true).Value;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Builds one PROPERTY block per property in index order, skipping hidden or invisible
        /// ones, with each field closed by "&lt;/&gt;". xml starts as null, so with no qualifying
        /// property the result is null, while an exception yields "".
        /// </summary>
        public virtual string GetCloudXMLString()
        {
            try
            {
                string xml = null;

                foreach (var kvp in BaseProperties.CustomPropertiesSortedByIndex())
                {
                    if (kvp.Value.Hidden == false && kvp.Value.Visible == true)
                    {
                        xml += "<PROPERTY>";
                        xml = xml + "<NAME>" + kvp.Value.Name + "</>";
                        xml = xml + "<CAPTION>" + kvp.Value.Caption + "</>";
                        xml = xml + "<VALUE>" + kvp.Value.Value + "</>";
                        xml = xml + "<INDEX>" + kvp.Value.Index + "</>";
                        xml = xml + "<LIST>" + kvp.Value.ListValues + "</>";
                        xml = xml + "<TYPE>" + kvp.Value.Type + "</>";
                        xml = xml + "</PROPERTY>";
                    }
                }

                return xml;
            }
            catch
            {
                return "";
            }
        }

        #endregion

        /// <summary>
        /// Disposes the properties, then each page image; a failure while disposing images is
        /// caught, so the list is still reset and RenderForm cleared, and any outer exception is
        /// swallowed.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                BaseProperties.Dispose();
                try
                {
                    foreach (PageImage image in _PageImages)
                    {
                        image.Dispose();
                    }
                }
                catch
                {
                }
                DisposePageImages();
                PageImages = null;
                RenderForm = null;
            }
            catch
            {
            }
        }
    }
}
