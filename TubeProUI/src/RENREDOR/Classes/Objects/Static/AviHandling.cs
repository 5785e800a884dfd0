namespace RENREDOR.Classes.Objects.Static
{
    using AForge.Controls;
    using AForge.Video.DirectShow;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    /// <summary>
    /// Plays a video file through a VideoSourcePlayer and returns the frame showing once the
    /// requested number of frames has been counted.
    /// </summary>
    public class AviHandling
    {
        private int _frameIndex = 1;
        public Bitmap GetFrame(String filename, int frameIndex = 5)
        {
            try
            {
                _frameIndex = frameIndex;
                VideoSourcePlayer vsp = new VideoSourcePlayer();

                vsp.VideoSource = new FileVideoSource(filename);
                vsp.NewFrame += new VideoSourcePlayer.NewFrameHandler(videoSourcePlayer_NewFrame);
                vsp.Start();

                // Busy-waits while pumping messages so the frame events can raise _frameCount.
                // _frameCount is never reset, so a second call on the same instance may return at
                // once, and a file shorter than frameIndex never leaves the loop.
                while (_frameCount < _frameIndex)
                {
                    Application.DoEvents();
                }


                return vsp.GetCurrentVideoFrame();
            }
            catch
            {
                return null;
            }

        }

        private int _frameCount = 0;

        private void videoSourcePlayer_NewFrame(object sender, ref System.Drawing.Bitmap image)
        {
            _frameCount++;
        }
    }
}
