/*
 * Keeps an external file inside a project as an attachment, holding its bytes in a private
 * temporary copy and its metadata in reserved custom properties. Loading from disk copies the
 * source into a fresh temp file and records name, size and origin. The bytes travel in two
 * formats: a byte-array layout of base info, then page images, then raw contents, and a
 * project-stream layout of properties, base members, then compressed contents. Every writer and
 * its reader must keep the same field order, because each reader consumes a length prefix before
 * the bytes that follow it.
 */
using RENREDOR.Classes.Static;
using System;
using System.IO;
using System.Linq;
using System.Text;
using TubeProUI;

namespace GUI
{
    public class FileAttachment : BaseObject
    {
        public TubeProUI.Project _project;
        /// <summary>
        /// Path of the working copy of the attachment's bytes; empty until a load, replaced by each
        /// load, and deleted by Dispose.
        /// </summary>
        public string TempFileName = "";

        /// <summary>
        /// Registers the reserved properties that the rest of the class reads by name, so they
        /// exist before any load or read runs.
        /// </summary>
        public FileAttachment(TubeProUI.Project project)
        {
            _project = project;
            BaseProperties.Owner = this;

            CustomProperty pc = BaseProperties.AddCustomProperty("TYPE", CustomProperty.PropertyType.Category);
            pc.Reserved = true;
            pc.Value = "Attachment";
            pc.Caption = pc.Value;

            BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Text).Reserved = true;
            // The default name numbers from the project's report index, so idxReport 2 gives
            // "Attachment #3".
            BaseProperties.CustomProperties["NAME"].Value = "Attachment #" + (Globals.Project.idxReport + 1);

            BaseProperties.AddCustomProperty("Description", CustomProperty.PropertyType.Text).Reserved = true;

            CustomProperty p = BaseProperties.AddCustomProperty("Filename", CustomProperty.PropertyType.Text);
            p.Reserved = true;
            p.Hidden = true;

            p = BaseProperties.AddCustomProperty("_Folder", CustomProperty.PropertyType.Text);
            p.Reserved = true;
            p.Hidden = true;

            p = BaseProperties.AddCustomProperty("Original Source", CustomProperty.PropertyType.Text);
            p.Reserved = true;
            p.Enabled = false;

            p = BaseProperties.AddCustomProperty("_file size", CustomProperty.PropertyType.Text);
            p.Reserved = true;
            p.Enabled = false;


        }

        public override void Dispose()
        {
            // Errors while deleting the temp copy are ignored so that base.Dispose still runs.
            try
            {
                if (File.Exists(TempFileName)) File.Delete(TempFileName);
                _project = null;
            }
            catch
            {
            }

            base.Dispose();
        }

        /// <summary>
        /// Upper-cased extension of the original source path, so "C:\docs\plan.pdf" gives ".PDF";
        /// it also becomes the temp file's suffix.
        /// </summary>
        public string FileExt
        {
            get
            {
                return
                    System.IO.Path.GetExtension(BaseProperties.CustomProperty("Original Source", true).Value).ToUpper();
            }
        }

        public void LoadOriginalFile(string filename)
        {
            // Sets the origin properties before the copy so that FileExt, and therefore the temp
            // file's extension, comes from this file.
            BaseProperties.CustomProperties["NAME"].Value = System.IO.Path.GetFileName(filename);
            BaseProperties.CustomProperty("ORIGINAL SOURCE", true).Value = filename;
            BaseProperties.CustomProperty("Filename", true).Value = filename;
            BaseProperties.CustomProperty("Description", true).Value = "Origin: " + filename;

            FileInfo fi = new FileInfo(filename);
            BaseProperties.CustomProperty("Created", true).Value = fi.CreationTime.ToString();
            BaseProperties.CustomProperty("_file size", true).Value = fi.Length.ToString();

            // PDF files get their own icon; every other extension shares the generic one.
            if (FileExt.ToUpper() == ".PDF")
                IconName = "PDF";
            else
                IconName = "FAT";

            LoadFileData(filename);
        }

        public override string Name
        {
            get
            {
                return BaseProperties.CustomProperties["NAME"].Value;
            }
            set
            {
                BaseProperties.CustomProperties["NAME"].Value = value;
            }
        }

        /// <summary>
        /// Re-copies the source file, first re-rooting paths under a OneDrive or SkyDrive folder
        /// onto the current OneDrive location. Returns false only if an exception reaches this
        /// method; LoadFileData handles its own failures.
        /// </summary>
        public bool ReloadFromOriginalSource()
        {
            try
            {
                string source = BaseProperties.CustomProperty("ORIGINAL SOURCE", true).Value;
                if (source.Contains("OneDrive"))
                {
                    string relative = source.Substring(source.IndexOf("OneDrive") + 9);
                    source = System.IO.Path.Combine(FileHandlingFunctions.GetOneDrivePath(), relative);
                }
                else if (source.Contains("SkyDrive"))
                {
                    string relative = source.Substring(source.IndexOf("SkyDrive") + 9);
                    source = System.IO.Path.Combine(FileHandlingFunctions.GetOneDrivePath(), relative);
                }

                LoadFileData(source);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// GetTempFileName creates an empty file to reserve a unique name; that file is deleted and
        /// the extension is appended, so "tmp1A.tmp" becomes "tmp1A.tmp.PDF".
        /// </summary>
        private string generateTempFileName()
        {
            string tempFile = System.IO.Path.GetTempFileName();
            File.Delete(tempFile);
            return tempFile + FileExt; 
        }

        /// <summary>
        /// loads file data into the object; this is used when the file is dropped into the project
        /// </summary>
        public void LoadFileData(string fileName)
        {
            try
            {
                // A missing source is silently ignored, so the current temp copy and properties
                // stay unchanged.
                if (System.IO.File.Exists(fileName))
                {
                    // Keeps the old path so the previous copy is deleted only after the new copy
                    // has succeeded.
                    string tempFile = TempFileName;
                    string newTempFile = generateTempFileName();

                    FileInfo fi = new FileInfo(fileName);
                    BaseProperties.CustomProperty("Edited", true).Value =
                        System.IO.File.GetCreationTime(newTempFile).ToString();
                    BaseProperties.CustomProperty("_file size", true).Value = fi.Length.ToString();

                    System.IO.File.Copy(fileName, newTempFile);
                    TempFileName = newTempFile;

                    if (File.Exists(tempFile)) File.Delete(tempFile);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Text-stream variant: writes the image count as a line, then each image's byte length
        /// followed by its bytes reinterpreted as UTF-16 characters.
        /// </summary>
        public void WritePageImagestoFile(System.IO.StreamWriter file)
        {
            file.WriteLine(this.PageImages.Count);
            foreach (PageImage pi in this.PageImages)
            {
                byte[] iar = RENREDOR.Classes.Static.FileHandlingFunctions.ImageToByteArray(pi.Image);
                file.Write(iar.Length);
                char[] car = Encoding.Unicode.GetChars(iar);
                file.Write(car);
            }
        }

        /// <summary>
        /// Writes an Int32 image count, then each image's Int32 length and its bytes;
        /// readPageImagesFromFile(BinaryReader) reads this layout.
        /// </summary>
        public void WritePageImagestoFile(System.IO.BinaryWriter file)
        {
            file.Write(PageImages.Count);
            foreach (PageImage pi in PageImages)
            {
                byte[] iar =
                    RENREDOR.Classes.Static.FileHandlingFunctions.ImageToByteArray(pi.Image);
                file.Write(iar.Length);
                file.Write(iar);

            }
        }


        public void WriteBaseInfoToFile(System.IO.BinaryWriter file)
        {
            BaseProperties.WriteToFileSimple(file);
        }

        /// <summary>
        /// Writes an Int32 length and then the raw temp-file bytes; when there is no temp file it
        /// writes a zero length followed by a single zero byte.
        /// </summary>
        public void WriteContentsToFile(System.IO.BinaryWriter bw)
        {
            try
            {

                if (File.Exists(TempFileName))
                {
                    // read all the files contents into a list of bytes
                    byte[] xContents = File.ReadAllBytes(TempFileName);
                    bw.Write(xContents.Length);
                    // write them to the file
                    bw.Write(xContents);
                }
                else
                {
                    bw.Write(0);
                    bw.Write((byte)0);
                }



            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores a full attachment from WriteToByteArray's layout: properties, page images and
        /// contents, in that order. Any failure is swallowed, which can leave the object partly
        /// updated.
        /// </summary>
        public void ReadFromByteArray(byte[] binaryData)
        {
            try
            {
                System.IO.MemoryStream ms = new MemoryStream();
                ms.Write(binaryData, 0, binaryData.Length);
                ms.Position = 0;


                BinaryReader file =
                    new BinaryReader(ms);

                readBaseInfoFromFile(file);
                readPageImagesFromFile(file, false);
                readContentsFromFile(file);

                ms.Close();
                file.Close();
            }
            catch
            {
            }
        }

        private void readBaseInfoFromFile(BinaryReader file)
        {
            this.BaseProperties.ReadFromFileSimple(file, false);
        }

        /// <summary>
        /// Reads only the leading properties; unlike its siblings it has no catch, so errors reach
        /// the caller.
        /// </summary>
        public void ReadBaseInfoFromByteArray(byte[] binaryData)
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(binaryData, 0, binaryData.Length);
            ms.Position = 0;

            BinaryReader file =
                new BinaryReader(ms);

            readBaseInfoFromFile(file);

            ms.Close();
            file.Close();
        }

        /// <summary>
        /// Restores the properties and page images and stops before the contents block.
        /// </summary>
        public void ReadPageImagesFromByteArray(byte[] binaryData)
        {
            try
            {
                System.IO.MemoryStream ms = new MemoryStream();
                ms.Write(binaryData, 0, binaryData.Length);
                ms.Position = 0;

                BinaryReader file =
                    new BinaryReader(ms);

                readBaseInfoFromFile(file);
                readPageImagesFromFile(file);

                ms.Close();
                file.Close();
            }
            catch
            { }

        }
        /// <summary>
        /// Reads past the page images without keeping them, so only the properties and file
        /// contents are restored.
        /// </summary>
        public void ReadContentsFromByteArray(byte[] binaryData)
        {
            try
            {
                System.IO.MemoryStream ms = new MemoryStream();
                ms.Write(binaryData, 0, binaryData.Length);
                ms.Position = 0;

                BinaryReader file =
                    new BinaryReader(ms);

                readBaseInfoFromFile(file);
                readPageImagesFromFile(file, true);
                readContentsFromFile(file);

                ms.Close();
                file.Close();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Each call discards the old temp copy and writes the stored bytes to a newly named file,
        /// so TempFileName always points at the latest contents.
        /// </summary>
        private void readContentsFromFile(System.IO.BinaryReader br)
        {
            try
            {
                // create and write out new temp file
                int xContentsLength = br.ReadInt32();
                byte[] xContents = br.ReadBytes(xContentsLength);

                // interrogate the current TempFileName 
                if (File.Exists(TempFileName))
                {
                    File.Delete(TempFileName);
                }

                TempFileName = generateTempFileName();

                using (System.IO.BinaryWriter bw = new BinaryWriter(
                    new System.IO.FileStream(
                        TempFileName, System.IO.FileMode.Create)))
                {
                    bw.Write(xContents);
                }

            }
            catch
            {
            }
        }



        /// <summary>
        /// Writes the attachment information and contents into a byte array
        /// </summary>
        public byte[] WriteToByteArray()
        {
            // The three writes must stay in the same order that ReadFromByteArray reads them; null
            // is returned if any step throws.
            try
            {

                System.IO.MemoryStream ms = new MemoryStream();
                System.IO.BinaryWriter file = new BinaryWriter(ms);

                WriteBaseInfoToFile(file);
                WritePageImagestoFile(file);
                WriteContentsToFile(file);

                return ms.ToArray();
            }
            catch
            {
                return null;
            }
        }
        private void readPageImagesFromFile(System.IO.StreamReader file)
        {
            int cnt = System.Convert.ToInt32(file.ReadLine());
            // clear all existing page images
            DisposePageImages();
            for (int i = 0; i < cnt; i++)
            {
                int l = System.Convert.ToInt32(file.Read());
                char[] imChar = new char[l];
                file.Read(imChar, 0, l);
                byte[] im = Encoding.Unicode.GetBytes(imChar);
                PageImage IS =
                    new PageImage(i + 1, this);
                IS.Image =
                    RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(im);
                PageImages.Add(IS);
            }
        }
        /// <summary>
        /// Always reads each length and its bytes so the stream lands on the next section;
        /// skipAddingPageImages only decides whether the images are decoded and stored. Pages are
        /// numbered from 1.
        /// </summary>
        private void readPageImagesFromFile(System.IO.BinaryReader file, bool skipAddingPageImages = false)
        {
            int cnt = file.ReadInt32();
            // clear all existing page images
            if (!skipAddingPageImages) DisposePageImages();
            for (int i = 0; i < cnt; i++)
            {
                int l = file.ReadInt32();
                byte[] im = file.ReadBytes(l);
                if (!skipAddingPageImages)
                {
                    PageImage IS =
                        new PageImage(i + 1, this);
                    IS.Image =
                        RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(im);
                    PageImages.Add(IS);
                }
            }
        }

        /// <summary>
        /// Project-stream format: properties, base members, then an Int32 length and the compressed
        /// contents, with a length of 0 when no temp copy exists.
        /// </summary>
        public override void WriteToFile(
            System.IO.BinaryWriter file)
        {

            BaseProperties.WriteToFile(file, false, false);

            WriteBaseMembers(file);

            if (File.Exists(this.TempFileName))
            {
                byte[] data = FileHandlingFunctions.Compress(File.ReadAllBytes(TempFileName));
                file.Write(data.Length);
                file.Write(data);

            }
            else
            {
                file.Write(0); //length of byte array = 0 because no data
            }

        }

        /// <summary>
        /// Mirrors WriteToFile field by field, then rebuilds the temp copy from the decompressed
        /// bytes and refreshes the recorded size from that copy.
        /// </summary>
        public override void ReadFromFile(System.IO.BinaryReader file)
        {
            BaseProperties.ReadFromFile(file);

            ReadBaseMembers(file);

            // The icon here is the extension with its dot, for example ".PDF".
            IconName = this.FileExt.ToUpper();

            int i = file.ReadInt32();
            byte[] data = FileHandlingFunctions.Decompress(file.ReadBytes(i));

            // interrogate the current TempFileName 
            if (File.Exists(TempFileName))
            {
                File.Delete(TempFileName);
            }

            // Generated after the properties are read, so the new temp name uses the stored
            // extension.
            TempFileName = generateTempFileName();

            using (System.IO.BinaryWriter bw = new BinaryWriter(File.Open(TempFileName, FileMode.Create)))
            {
                bw.Write(data);
            }

            System.IO.FileInfo fi = new System.IO.FileInfo(TempFileName);
            BaseProperties.CustomProperty("_file size", true).Value = fi.Length.ToString();

            GeneratePageImages(false);
        }

        public override void GeneratePageImages(bool skipGraphics = false)
        {
            // Clears any existing page images.
            DisposePageImages();

            try
            {

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Overwrites any file already at exportFilename with the temp copy; errors, such as a
        /// missing temp copy, are ignored.
        /// </summary>
        public void ExportFile(string exportFilename)
        {
            try
            {
                if (File.Exists(exportFilename)) File.Delete(exportFilename);
                File.Copy(TempFileName, exportFilename);
            }
            catch
            {
            }
        }
    }
}
