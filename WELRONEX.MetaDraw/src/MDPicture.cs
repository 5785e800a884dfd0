using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace WELRONEX.MetaDraw
{
    /// <summary>
    /// A picture handed to or from the control: an image and its picture type.
    /// </summary>
    [Serializable]
    public class MDPicture
    {
        private Image? m_image;

        public MDPicture(Image? image)
        {
            m_image = image;
        }

        /// <summary>The picture of an engine object (the main picture).</summary>
        internal unsafe MDPicture(TMObject* obj)
            : this(Module1.GetPicture(obj))
        {
        }

        /// <summary>The picture of an engine handle (the temporary image).</summary>
        internal unsafe MDPicture(uint handle)
            : this(Module1.GetPicture((TMObject*)(int)handle))
        {
        }

        public Image? Image
        {
            get { return m_image; }
        }

        public PictureType Type
        {
            get
            {
                if (m_image == null)
                {
                    return PictureType.None;
                }
                if (m_image is Metafile)
                {
                    return PictureType.EnhMetafile;
                }
                return PictureType.Bitmap;
            }
        }
    }
}
