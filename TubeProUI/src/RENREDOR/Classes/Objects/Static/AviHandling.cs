/*
 * Grabs a single still frame from a video file by playing it through an AForge VideoSourcePlayer,
 * counting NewFrame events until the requested frame number is reached, and returning the player's
 * current frame. The counter is an instance field shared by the wait loop and the event handler,
 * and it is reset at the start of each call.
 */
namespace RENREDOR.Classes.Objects.Static
{
    using AForge.Controls;
    using AForge.Video.DirectShow;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    public class AviHandling
    {
        private int _frameIndex = 1;
        /// <summary>
        /// Returns null on any exception; the finally block stops and disposes the player whether
        /// or not a frame was returned.
        /// </summary>
        public Bitmap GetFrame(String filename, int frameIndex = 5)
        {
            VideoSourcePlayer vsp = null;
            try
            {
                _frameIndex = frameIndex;
                _frameCount = 0;
                vsp = new VideoSourcePlayer();

                vsp.VideoSource = new FileVideoSource(filename);
                vsp.NewFrame += new VideoSourcePlayer.NewFrameHandler(videoSourcePlayer_NewFrame);
                vsp.Start();

                // Busy-waits while pumping messages so the frame events can raise _frameCount.
                // The loop also ends when the source stops, as with a file shorter than frameIndex.
                while (_frameCount < _frameIndex && vsp.VideoSource.IsRunning)
                {
                    Application.DoEvents();
                }


                return vsp.GetCurrentVideoFrame();
            }
            catch
            {
                return null;
            }
            finally
            {
                if (vsp != null)
                {
                    vsp.VideoSource.SignalToStop();
                    vsp.Dispose();
                }
            }

        }

        private int _frameCount = 0;

        private void videoSourcePlayer_NewFrame(object sender, ref System.Drawing.Bitmap image)
        {
            _frameCount++;
        }
    }
}
