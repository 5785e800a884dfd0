/*
 * Packs a MetaDraw drawing into a byte array and restores it. The container is an Int32 length,
 * the metafile bytes, an Int32 image count, then one length-prefixed JPEG per image. The Write
 * overloads and WriteOrig build this layout, and in the shown writers the image count is always
 * zero. The Read overloads parse it, load the metafile, then walk the loaded objects and swap each
 * stored image into the next image-like object in order. An uncompressed flag on both sides skips
 * the container and passes the raw metafile bytes through a temporary file.
 */
using WELRONEX.MetaDraw;
using RENREDOR.Classes.Static;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace RENREDOR.Classes.Objects.Static
{
    /// <summary>
    /// Stateless helper: every method works only on the MetaDraw and byte array passed to it, so
    /// calls need no particular order beyond reading data in the layout the writers produce.
    /// </summary>
    public class MetaDrawFileCompression
    {
        /// <summary>
        /// GetTempFileName creates an empty file to reserve a unique name, which is deleted at
        /// once. The returned path with .MD added does not exist yet and is created by the caller's
        /// SavePicture or WriteAllBytes.
        /// </summary>
        private string generateTempFileName()
        {
            string s = Path.GetTempFileName();
            File.Delete(s);
            return s + ".MD";
        }

        /// <summary>
        /// Fills the caller's array through ref. On an exception a message box is shown and data
        /// keeps what it held before. Example: a 1000-byte metafile yields 1008 bytes: 4 for the
        /// little-endian length 1000, the 1000 metafile bytes, then 4 zero bytes for the image
        /// count.
        /// </summary>
        public void Write(MetaDraw mdOrig, ref byte[] data)
        {
            try
            {
                GC.Collect();
                using (MemoryStream originalStream = new MemoryStream())
                {
                    mdOrig.SavePicture(originalStream, PictureSource.File, PictureType.Metafile);
                    MemoryStream compressedStream = new MemoryStream();
                    using (BinaryWriter bwImage = new BinaryWriter(compressedStream))
                    {
                        originalStream.Position = 0;
                        bwImage.Write((Int32)originalStream.Length);
                        bwImage.Write(originalStream.ToArray());
                        // This Int32 zero is the image count that Read reads right after the
                        // metafile bytes, so it must follow them.
                        bwImage.Write(0);
                        // Rewinds the shared stream so the reader copies the container from byte 0
                        // rather than from the end where the writer left it.
                        compressedStream.Position = 0;
                        using (BinaryReader brImage = new BinaryReader(compressedStream))
                        {
                            data = brImage.ReadBytes((Int32)compressedStream.Length);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("MDimgcomp write :" + ex.Message);
            }
        }
        /// <summary>
        /// Returns the bytes instead of filling a ref array, and returns null on failure. With
        /// writeUncompressed the result is the plain metafile file content with no header, so only
        /// Read with readUncompressed set can load it. Otherwise the layout matches the ref
        /// overload, but the metafile is taken from a temporary file.
        /// </summary>
        public byte[] Write(MetaDraw mdOrig, bool writeUncompressed = false)
        {
            byte[] data;
            try
            {
                GC.Collect();

                if (writeUncompressed)
                {
                    string temp = generateTempFileName();
                    mdOrig.SavePicture(temp, PictureSource.File, PictureType.Metafile);
                    data = File.ReadAllBytes(temp);
                }
                else
                {
                    string temp = generateTempFileName();
                    mdOrig.SavePicture(temp, PictureSource.File, PictureType.Metafile);
                    GC.Collect();
                    byte[] dataBytes = File.ReadAllBytes(temp);

                    // Copies the file bytes into a stream so its length and content can be written
                    // as the length-prefixed block.
                    MemoryStream originalStream = new MemoryStream();
                    originalStream.Write(dataBytes, 0, dataBytes.Length);
                    dataBytes = null;
                    GC.Collect();
                    originalStream.Position = 0;
                    using (MemoryStream compressedStream = new MemoryStream())
                    {
                        BinaryWriter bwImage = new BinaryWriter(compressedStream);
                        // Length prefix first, then the bytes, then a zero image count, giving
                        // metafile length plus 8 bytes in total.
                        bwImage.Write((Int32)originalStream.Length);
                        bwImage.Write(originalStream.ToArray());
                        bwImage.Write(0);
                        originalStream.Dispose();

                        data = compressedStream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("MDimgcomp write :" + ex.Message);
                data = null;
            }
            return data;
        }

        /// <summary>
        /// Same output contract as Write. In the container branch, the saved file is reloaded into
        /// a new MetaDraw that is positioned on the first object inside the bottom object and then
        /// saved again to a stream. The images list is never filled, so the count written is zero
        /// and the JPEG loop does not run.
        /// </summary>
        public byte[] WriteOrig(MetaDraw mdOrig, bool writeUncompressed = false)
        {
            byte[] data;
            try
            {
                if (writeUncompressed)
                {
                    string temp = generateTempFileName();
                    mdOrig.SavePicture(temp, PictureSource.File, PictureType.Metafile);
                    data = File.ReadAllBytes(temp);
                }
                else
                {
                    string temp = generateTempFileName();
                    mdOrig.SavePicture(temp, PictureSource.File, PictureType.Metafile);

                    // The temporary control gets its control and graphics created and an empty
                    // Paint handler before loading. It is disposed once its picture has been
                    // written.
                    MetaDraw md = new MetaDraw();
                    md.CreateControl();
                    md.CreateGraphics();
                    md.Paint += new PaintEventHandler(Md_Paint);
                    md.LoadPicture(temp, PictureSource.File, PictureType.Metafile);

                    // Same cursor sequence as Read: go to the bottom object, open it, then step to
                    // its first contained object.
                    md.ObjMove(ObjMove.Bottom);
                    ObjHandle objHandle = md.Current;
                    md.ObjOpened = true;
                    md.ObjMove(ObjMove.Object);
                    List<Image> images = new List<Image>();

                    MemoryStream originalStream = new MemoryStream();
                    md.SavePicture(originalStream, PictureSource.File, PictureType.Metafile);
                    originalStream.Position = 0;
                    using (MemoryStream compressedStream = new MemoryStream())
                    {
                        BinaryWriter bwImage = new BinaryWriter(compressedStream);
                        bwImage.Write((Int32)originalStream.Length);
                        bwImage.Write(originalStream.ToArray());
                        // Writes the image count followed by one Int32 length and JPEG bytes per
                        // image, the record format Read expects.
                        bwImage.Write(images.Count);
                        for (int i = 0; i < images.Count; i++)
                        {
                            byte[] imageData = FileHandlingFunctions.ImagetoJPEGByteArray(images[i]);
                            bwImage.Write(imageData.Length);
                            bwImage.Write(imageData);
                        }
                        md.Dispose();

                        data = compressedStream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("MDimgcomp write :" + ex.Message);
                data = null;
            }
            return data;
        }

        /// <summary>
        /// Empty handler attached only to the temporary control in WriteOrig.
        /// </summary>
        private void Md_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Renders the current object as a bitmap. Any exception returns null.
        /// </summary>
        public Image ObjectImage(MetaDraw md)
        {
            try
            {
                // The clip is set to the object's world-coordinate bounds. For example, bounds
                // from (100, 50) to (400, 250) give a 300 by 200 clip at 100, 50. The Trim export
                // flag is set before saving.
                Rectangle rect = md.ObjGetBounds(CoordType.WC);
                md.ExportOptions = WELRONEX.MetaDraw.ExportFlags.Trim;
                md.ClipLeft = rect.Left;
                md.ClipTop = rect.Top;
                md.ClipHeight = rect.Bottom - rect.Top;
                md.ClipWidth = rect.Right - rect.Left;
                MemoryStream image = new MemoryStream();
                image.Position = 0;
                // Saves the screen source as a bitmap into the stream, then turns those bytes into
                // an Image.
                md.SavePicture(image, PictureSource.Screen, PictureType.Bitmap);
                return FileHandlingFunctions.ByteArrayToImage(image.ToArray());
            }
            catch
            {
                return null;
            }
        }
        /// <summary> 
        /// MemoryStream to MetaDraw
        /// </summary>
        private void readMDPicture(MetaDraw md, MemoryStream mds)
        {
            try
            {
                // Exceptions from LoadPicture are swallowed, so Read still goes on to parse the
                // image section after a failed load.
                md.LoadPicture(mds, WELRONEX.MetaDraw.PictureSource.File, WELRONEX.MetaDraw.PictureType.Metafile);
            }
            catch { }
        }

        /// <summary>
        /// Restores a drawing from data. The array is only read, even though it is passed by ref.
        /// Every exception is swallowed, so a malformed array leaves md partly loaded with no
        /// message.
        /// </summary>
        public void Read(MetaDraw md, ref byte[] data, bool readUncompressed = false)
        {
            try
            {
                if (readUncompressed)
                {
                    // Raw metafile bytes go to a fresh temp file and are loaded from it. No image
                    // replacement happens on this path.
                    string temp = generateTempFileName();
                    File.WriteAllBytes(temp, data);
                    md.LoadPicture(temp, WELRONEX.MetaDraw.PictureSource.File);
                }
                else
                {
                    using (MemoryStream compressedStream = new MemoryStream())
                    {
                        compressedStream.Write(data, 0, data.Length);
                        compressedStream.Position = 0;
                        BinaryReader brImage = new BinaryReader(compressedStream);
                        compressedStream.Position = 0;
                        // The first Int32 is the metafile length. For example, 1000 means the next
                        // 1000 bytes are the metafile and the image count starts at offset 1004.
                        Int32 orignalLength = brImage.ReadInt32();
                        byte[] imageData = new byte[orignalLength];
                        brImage.Read(imageData, 0, orignalLength);

                        MemoryStream originalStream = new MemoryStream();
                        originalStream.Write(imageData, 0, orignalLength);
                        originalStream.Position = 0;
                        readMDPicture(md, originalStream);
                        originalStream.Close();

                        List<Image> images = new List<Image>();
                        {
                            // Each image record is an Int32 length plus that many bytes, decoded
                            // with ByteArrayToImage. A count of zero, as the writers produce,
                            // leaves the list empty.
                            int imageCount = brImage.ReadInt32();
                            for (int i = 0; i < imageCount; i++)
                            {
                                Int32 imageLength = brImage.ReadInt32();
                                byte[] byteimage = new byte[imageLength];

                                brImage.Read(byteimage, 0, imageLength);
                                Image image = FileHandlingFunctions.ByteArrayToImage(byteimage);
                                images.Add(image);
                            }
                        }


                        int cnt = 0;
                        ObjHandle curr = ObjHandle.objh_nil;
                        // Walks from the first object inside the bottom object downward with
                        // ObjMove.Below. curr remembers the last visited handle so the walk can
                        // recover when a step leaves the real objects.
                        md.ObjMove(ObjMove.Bottom);
                        curr = md.Current;
                        md.ObjOpened = true;
                        md.ObjMove(ObjMove.Object);
                        int imgIndex = 0;
                        // Redraw stays off while pictures are swapped and is set back on at the
                        // end of the method.
                        md.Redraw = false;
                        // Handles greater than objh_top are treated as real objects. The walk ends
                        // once the current handle is at or below that value.
                        while (md.Current > WELRONEX.MetaDraw.ObjHandle.objh_top)
                        {
                            cnt++;
                            curr = md.Current;
                            // A nil object sends the cursor up to its parent instead of sideways.
                            if (md.ObjType == ObjectTypes.otNil)
                            {
                                md.ObjMove(ObjMove.Parent);
                            }
                            else

                            if (md.ObjType == ObjectTypes.otRubberoid || md.ObjType == ObjectTypes.otImage || md.ObjType == ObjectTypes.otOLE)
                            {
                                // Rubberoid, image and OLE objects take the stored images in visit
                                // order. Their world bounds are read first and set again so the
                                // new picture fills the old rectangle. Once the list is used up,
                                // later objects keep their loaded content.
                                if (images.Count > imgIndex)
                                {
                                    Rectangle rect = md.ObjGetBounds(CoordType.WC);
                                    md.LoadPicture(images[imgIndex], WELRONEX.MetaDraw.PictureSource.GDI);
                                    md.ObjSetBounds(rect, CoordType.WC);
                                    imgIndex++;
                                }
                                md.ObjMove(ObjMove.Below);
                            }
                            else
                                md.ObjMove(ObjMove.Below);
                            // A nil handle after the step ends the walk.
                            if (md.Current == ObjHandle.objh_nil)
                                break;
                            // If stepping Below lands on a handle under objh_top, the cursor
                            // returns to the last real object and moves Above, then Below from
                            // there. If Above also gives a handle under objh_top, the inner loop
                            // stops and the outer test ends the walk.
                            while (md.Current < WELRONEX.MetaDraw.ObjHandle.objh_top)
                            {
                                md.Current = curr;
                                md.ObjMove(ObjMove.Above);
                                if (md.Current < WELRONEX.MetaDraw.ObjHandle.objh_top)
                                    break;
                                curr = md.Current;
                                md.ObjMove(ObjMove.Below);
                            }
                        }
                    }
                }
                // With the topmost object current, a GridHeight tag sets both grid height and grid
                // width. Without the tag, both default to 180.
                md.Current = ObjHandle.objh_topmost;
                if (md.get_ObjTags("GridHeight") != null)
                {
                    md.GridHeight = Convert.ToInt32(md.get_ObjTags("GridHeight"));
                    md.GridWidth = Convert.ToInt32(md.get_ObjTags("GridHeight"));
                }
                else
                {
                    md.GridHeight = 180;
                    md.GridWidth = 180;
                }
                md.Redraw = true;
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Same parsing, walk and image swap as the ref overload. Unlike it, this overload does not
        /// move to the topmost object or touch the grid settings afterwards.
        /// </summary>
        public void Read(MetaDraw md, byte[] data, bool readUncompressed = false)
        {
            try
            {
                if (readUncompressed)
                {
                    string temp = generateTempFileName();
                    File.WriteAllBytes(temp, data);
                    md.LoadPicture(temp, WELRONEX.MetaDraw.PictureSource.File);
                }
                else
                {
                    // Loads the header, metafile and image records exactly as in the ref overload;
                    // see the traced offsets there.
                    using (MemoryStream compressedStream = new MemoryStream())
                    {
                        compressedStream.Write(data, 0, data.Length);
                        compressedStream.Position = 0;
                        BinaryReader brImage = new BinaryReader(compressedStream);
                        compressedStream.Position = 0;
                        Int32 orignalLength = brImage.ReadInt32();
                        byte[] imageData = new byte[orignalLength];
                        brImage.Read(imageData, 0, orignalLength);

                        MemoryStream originalStream = new MemoryStream();
                        originalStream.Write(imageData, 0, orignalLength);
                        originalStream.Position = 0;
                        readMDPicture(md, originalStream);
                        originalStream.Close();

                        List<Image> images = new List<Image>();
                        {
                            int imageCount = brImage.ReadInt32();
                            for (int i = 0; i < imageCount; i++)
                            {
                                Int32 imageLength = brImage.ReadInt32();
                                byte[] byteimage = new byte[imageLength];

                                brImage.Read(byteimage, 0, imageLength);
                                Image image = FileHandlingFunctions.ByteArrayToImage(byteimage);
                                images.Add(image);
                            }
                        }

                        int cnt = 0;
                        ObjHandle curr = ObjHandle.objh_nil;
                        md.ObjMove(ObjMove.Bottom);
                        curr = md.Current;
                        md.ObjOpened = true;
                        md.ObjMove(ObjMove.Object);
                        int imgIndex = 0;
                        // Redraw is switched off for the walk and switched back on below once it
                        // finishes.
                        md.Redraw = false;
                        while (md.Current > WELRONEX.MetaDraw.ObjHandle.objh_top)
                        {
                            cnt++;
                            curr = md.Current;
                            if (md.ObjType == ObjectTypes.otNil)
                            {
                                md.ObjMove(ObjMove.Parent);
                            }
                            else

                            if (md.ObjType == ObjectTypes.otRubberoid || md.ObjType == ObjectTypes.otImage || md.ObjType == ObjectTypes.otOLE)
                            {
                                if (images.Count > imgIndex)
                                {
                                    Rectangle rect = md.ObjGetBounds(CoordType.WC);
                                    md.LoadPicture(images[imgIndex], WELRONEX.MetaDraw.PictureSource.GDI);
                                    md.ObjSetBounds(rect, CoordType.WC);
                                    imgIndex++;
                                }
                                md.ObjMove(ObjMove.Below);
                            }
                            else
                                md.ObjMove(ObjMove.Below);
                            if (md.Current == ObjHandle.objh_nil)
                                break;
                            while (md.Current < WELRONEX.MetaDraw.ObjHandle.objh_top)
                            {
                                md.Current = curr;
                                md.ObjMove(ObjMove.Above);
                                if (md.Current < WELRONEX.MetaDraw.ObjHandle.objh_top)
                                    break;
                                curr = md.Current;
                                md.ObjMove(ObjMove.Below);
                            }
                        }
                    }
                }
                // Turns drawing back on after all image swaps are done.
                md.Redraw = true;
            }
            catch (Exception) { }
        }
    }
}
