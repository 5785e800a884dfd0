// Stand-in for AForge.NET video (AForge.Video, AForge.Video.DirectShow, AForge.Controls): DirectShow, which decodes video files and drives cameras, is not on this machine, so a video source cannot start (plain stand-in).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AForge.Video
{
    public interface IVideoSource
    {
        string Source { get; }
        bool IsRunning { get; }
        void Start();
        void SignalToStop();
    }
}

namespace AForge.Video.DirectShow
{
    /// <summary>
    /// A video file read through DirectShow.
    /// </summary>
    public class FileVideoSource : AForge.Video.IVideoSource
    {
        public FileVideoSource(string fileName)
        {
            Source = fileName;
        }

        public string Source { get; }
        public bool IsRunning => false;

        public void Start()
        {
            throw new NotSupportedException("DirectShow is not available on this machine: cannot play " + Source + ".");
        }

        public void SignalToStop()
        {
        }
    }
}

namespace AForge.Controls
{
    /// <summary>
    /// Shows the frames of a video source and hands each to NewFrame.
    /// </summary>
    public class VideoSourcePlayer : Control
    {
        public delegate void NewFrameHandler(object sender, ref Bitmap image);

        public event NewFrameHandler NewFrame;

        public AForge.Video.IVideoSource VideoSource { get; set; }

        public void Start()
        {
            VideoSource?.Start();
        }

        /// <summary>
        /// No frame is ever decoded here.
        /// </summary>
        public Bitmap GetCurrentVideoFrame()
        {
            return null;
        }
    }
}
