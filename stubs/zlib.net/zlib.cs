// Stand-in for zlib.net (ZOutputStream, zlibConst): SharpZipLib's Deflater/Inflater do the zlib work.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace zlib
{
    public sealed class zlibConst
    {
        public const int Z_DEFAULT_COMPRESSION = -1;
    }

    /// <summary>
    /// Writes through to another stream: with a level it deflates what is written to it into a zlib
    /// stream, without one it inflates the zlib stream written to it.
    /// </summary>
    public class ZOutputStream : Stream
    {
        private readonly Stream output;
        private readonly DeflaterOutputStream deflater;
        private readonly Inflater inflater;
        private readonly byte[] buffer = new byte[4096];
        private bool finished;

        public ZOutputStream(Stream output)
        {
            this.output = output;
            inflater = new Inflater();
        }

        public ZOutputStream(Stream output, int level)
        {
            this.output = output;
            deflater = new DeflaterOutputStream(output, new Deflater(level)) { IsStreamOwner = false };
        }

        public override void Write(byte[] b, int off, int len)
        {
            if (deflater != null)
            {
                deflater.Write(b, off, len);
                return;
            }
            inflater.SetInput(b, off, len);
            Inflate();
        }

        private void Inflate()
        {
            int n;
            while ((n = inflater.Inflate(buffer)) > 0)
            {
                output.Write(buffer, 0, n);
            }
        }

        public virtual void finish()
        {
            if (finished)
            {
                return;
            }
            finished = true;
            if (deflater != null)
            {
                deflater.Finish();
            }
            else
            {
                Inflate();
            }
            output.Flush();
        }

        /// <summary>
        /// Disposing finishes the zlib stream and flushes the output, but leaves that stream open
        /// in this stub; zlib.net's ZOutputStream closes the stream it writes to.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                finish();
            }
            base.Dispose(disposing);
        }

        public override void Flush()
        {
            output.Flush();
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override int Read(byte[] b, int off, int len) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
