// Stand-in for AForge.NET image filters (AForge.Imaging.Filters): each filter does its work on the bitmap's pixels in plain code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace AForge.Imaging.Filters
{
    using Math = System.Math;

    /// <summary>
    /// Only the Bitmap overload of Apply is declared, unlike AForge, whose IFilter also has Apply
    /// overloads taking BitmapData and UnmanagedImage, so calls to those do not compile against
    /// this stub.
    /// </summary>
    public interface IFilter
    {
        Bitmap Apply(Bitmap image);
    }

    /// <summary>
    /// AForge's IInPlaceFilter also has an ApplyInPlace overload for UnmanagedImage, which this
    /// stub lacks.
    /// </summary>
    public interface IInPlaceFilter
    {
        void ApplyInPlace(Bitmap image);
        void ApplyInPlace(BitmapData imageData);
    }

    /// <summary>
    /// A filter that changes the pixels it is given, keeping the image's size and format.
    /// </summary>
    public abstract class BaseInPlaceFilter : IFilter, IInPlaceFilter
    {
        internal abstract void Process(Pixels image);

        public Bitmap Apply(Bitmap image)
        {
            Pixels pixels = Pixels.Read(image);
            Process(pixels);
            return pixels.ToBitmap();
        }

        public void ApplyInPlace(Bitmap image)
        {
            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite, image.PixelFormat);
            try
            {
                ApplyInPlace(data);
            }
            finally
            {
                image.UnlockBits(data);
            }
        }

        public void ApplyInPlace(BitmapData imageData)
        {
            Pixels pixels = Pixels.Read(imageData);
            Process(pixels);
            pixels.Write(imageData);
        }

        internal static byte Clamp(double value)
        {
            return value < 0 ? (byte)0 : value > 255 ? (byte)255 : (byte)(value + 0.5);
        }

        /// <summary>
        /// 3x3 convolution of the color channels; pixels past the border repeat the border.
        /// </summary>
        internal static void Convolve(Pixels image, int[,] kernel)
        {
            byte[] source = (byte[])image.Data.Clone();
            int c = image.Channels;
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    for (int ch = 0; ch < image.ColorChannels; ch++)
                    {
                        int sum = 0;
                        for (int ky = -1; ky <= 1; ky++)
                        {
                            int yy = Math.Min(image.Height - 1, Math.Max(0, y + ky));
                            for (int kx = -1; kx <= 1; kx++)
                            {
                                int xx = Math.Min(image.Width - 1, Math.Max(0, x + kx));
                                sum += kernel[ky + 1, kx + 1] * source[(yy * image.Width + xx) * c + ch];
                            }
                        }
                        image.Data[(y * image.Width + x) * c + ch] = Clamp(sum);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each color channel by the minimum (erode) or maximum of its 3x3 neighbourhood.
        /// </summary>
        internal static void Morph(Pixels image, bool erode)
        {
            byte[] source = (byte[])image.Data.Clone();
            int c = image.Channels;
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    for (int ch = 0; ch < image.ColorChannels; ch++)
                    {
                        int value = erode ? 255 : 0;
                        for (int yy = Math.Max(0, y - 1); yy <= Math.Min(image.Height - 1, y + 1); yy++)
                        {
                            for (int xx = Math.Max(0, x - 1); xx <= Math.Min(image.Width - 1, x + 1); xx++)
                            {
                                int v = source[(yy * image.Width + xx) * c + ch];
                                value = erode ? Math.Min(value, v) : Math.Max(value, v);
                            }
                        }
                        image.Data[(y * image.Width + x) * c + ch] = (byte)value;
                    }
                }
            }
        }

        /// <summary>
        /// Sets each gray pixel to 255 when it is at least the threshold, else to 0.
        /// </summary>
        internal static void Binarize(Pixels image, int threshold)
        {
            for (int i = 0; i < image.Data.Length; i++)
            {
                image.Data[i] = image.Data[i] >= threshold ? (byte)255 : (byte)0;
            }
        }
    }

    /// <summary>
    /// Weighted sum of red, green and blue into an 8bpp grayscale image.
    /// </summary>
    public class Grayscale : IFilter
    {
        public readonly double RedCoefficient;
        public readonly double GreenCoefficient;
        public readonly double BlueCoefficient;

        public Grayscale(double cr, double cg, double cb)
        {
            RedCoefficient = cr;
            GreenCoefficient = cg;
            BlueCoefficient = cb;
        }

        public Bitmap Apply(Bitmap image)
        {
            Pixels source = Pixels.Read(image);
            if (source.Channels == 1)
            {
                throw new ArgumentException("Unsupported pixel format of the source image: the image is grayscale already.");
            }
            Pixels result = new Pixels(source.Width, source.Height, 1);
            for (int i = 0, j = 0; i < result.Data.Length; i++, j += source.Channels)
            {
                result.Data[i] = BaseInPlaceFilter.Clamp(RedCoefficient * source.Data[j + 2] + GreenCoefficient * source.Data[j + 1] + BlueCoefficient * source.Data[j]);
            }
            return result.ToBitmap();
        }
    }

    /// <summary>
    /// Applies its filters one after another.
    /// </summary>
    public class FiltersSequence : List<IFilter>, IFilter
    {
        /// <summary>
        /// With no filters in the list this returns a clone of the input, unlike AForge, whose
        /// FiltersSequence throws an ApplicationException when the sequence is empty.
        /// </summary>
        public Bitmap Apply(Bitmap image)
        {
            Bitmap current = image;
            foreach (IFilter filter in this)
            {
                Bitmap next = filter.Apply(current);
                if (current != image)
                {
                    current.Dispose();
                }
                current = next;
            }
            return current == image ? (Bitmap)image.Clone() : current;
        }
    }

    /// <summary>
    /// Sobel gradient magnitude |Gx| + |Gy| of an 8bpp image; border pixels become 0.
    /// </summary>
    public class SobelEdgeDetector : BaseInPlaceFilter
    {
        public bool ScaleIntensity { get; set; } = true;

        internal override void Process(Pixels image)
        {
            image.RequireGray();
            int[] magnitude = SobelMagnitude(image, out _, out _);
            int max = 0;
            foreach (int m in magnitude)
            {
                max = Math.Max(max, m);
            }
            for (int i = 0; i < magnitude.Length; i++)
            {
                double m = ScaleIntensity && max > 0 ? magnitude[i] * 255.0 / max : magnitude[i];
                image.Data[i] = Clamp(m);
            }
        }

        internal static int[] SobelMagnitude(Pixels image, out int[] gx, out int[] gy)
        {
            int w = image.Width, h = image.Height;
            int[] magnitude = new int[w * h];
            gx = new int[w * h];
            gy = new int[w * h];
            byte[] d = image.Data;
            for (int y = 1; y < h - 1; y++)
            {
                for (int x = 1; x < w - 1; x++)
                {
                    int i = y * w + x;
                    int dx = d[i - w + 1] + 2 * d[i + 1] + d[i + w + 1] - d[i - w - 1] - 2 * d[i - 1] - d[i + w - 1];
                    int dy = d[i + w - 1] + 2 * d[i + w] + d[i + w + 1] - d[i - w - 1] - 2 * d[i - w] - d[i - w + 1];
                    gx[i] = dx;
                    gy[i] = dy;
                    magnitude[i] = Math.Abs(dx) + Math.Abs(dy);
                }
            }
            return magnitude;
        }
    }

    /// <summary>
    /// Canny edges of an 8bpp image: Gaussian blur, Sobel gradients, non-maximum suppression and
    /// hysteresis between the low and high thresholds. Edges are 255, the rest 0.
    /// </summary>
    public class CannyEdgeDetector : BaseInPlaceFilter
    {
        public byte LowThreshold { get; set; } = 20;
        public byte HighThreshold { get; set; } = 100;
        /// <summary>
        /// AForge's CannyEdgeDetector also has a GaussianSize property, default 5, which this stub
        /// lacks: Blur always uses a fixed five-tap kernel of radius 2, so only GaussianSigma
        /// changes the blur.
        /// </summary>
        public double GaussianSigma { get; set; } = 1.4;

        internal override void Process(Pixels image)
        {
            image.RequireGray();
            int w = image.Width, h = image.Height;
            Blur(image);
            int[] magnitude = SobelEdgeDetector.SobelMagnitude(image, out int[] gx, out int[] gy);

            byte[] edges = new byte[w * h];
            Queue<int> strong = new Queue<int>();
            for (int y = 1; y < h - 1; y++)
            {
                for (int x = 1; x < w - 1; x++)
                {
                    int i = y * w + x;
                    int m = magnitude[i];
                    if (m < LowThreshold)
                    {
                        continue;
                    }
                    double angle = Math.Atan2(gy[i], gx[i]) * 180 / Math.PI;
                    if (angle < 0)
                    {
                        angle += 180;
                    }
                    int a, b;
                    if (angle < 22.5 || angle >= 157.5)
                    {
                        a = i - 1; b = i + 1;
                    }
                    else if (angle < 67.5)
                    {
                        a = i - w - 1; b = i + w + 1;
                    }
                    else if (angle < 112.5)
                    {
                        a = i - w; b = i + w;
                    }
                    else
                    {
                        a = i - w + 1; b = i + w - 1;
                    }
                    if (m < magnitude[a] || m < magnitude[b])
                    {
                        continue;
                    }
                    edges[i] = 1;
                    if (m >= HighThreshold)
                    {
                        edges[i] = 2;
                        strong.Enqueue(i);
                    }
                }
            }
            while (strong.Count > 0)
            {
                int i = strong.Dequeue();
                int x = i % w, y = i / w;
                for (int yy = Math.Max(0, y - 1); yy <= Math.Min(h - 1, y + 1); yy++)
                {
                    for (int xx = Math.Max(0, x - 1); xx <= Math.Min(w - 1, x + 1); xx++)
                    {
                        int j = yy * w + xx;
                        if (edges[j] == 1)
                        {
                            edges[j] = 2;
                            strong.Enqueue(j);
                        }
                    }
                }
            }
            for (int i = 0; i < edges.Length; i++)
            {
                image.Data[i] = edges[i] == 2 ? (byte)255 : (byte)0;
            }
        }

        private void Blur(Pixels image)
        {
            const int r = 2;
            double[] kernel = new double[2 * r + 1];
            double sum = 0;
            for (int k = -r; k <= r; k++)
            {
                kernel[k + r] = Math.Exp(-k * k / (2 * GaussianSigma * GaussianSigma));
                sum += kernel[k + r];
            }
            int w = image.Width, h = image.Height;
            double[] tmp = new double[w * h];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    double v = 0;
                    for (int k = -r; k <= r; k++)
                    {
                        v += kernel[k + r] * image.Data[y * w + Math.Min(w - 1, Math.Max(0, x + k))];
                    }
                    tmp[y * w + x] = v / sum;
                }
            }
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    double v = 0;
                    for (int k = -r; k <= r; k++)
                    {
                        v += kernel[k + r] * tmp[Math.Min(h - 1, Math.Max(0, y + k)) * w + x];
                    }
                    image.Data[y * w + x] = Clamp(v / sum);
                }
            }
        }
    }

    /// <summary>
    /// Edge enhancement by the 3x3 Laplacian kernel.
    /// </summary>
    public class Edges : BaseInPlaceFilter
    {
        internal override void Process(Pixels image)
        {
            Convolve(image, new int[,] { { 0, -1, 0 }, { -1, 4, -1 }, { 0, -1, 0 } });
        }
    }

    public class Sharpen : BaseInPlaceFilter
    {
        internal override void Process(Pixels image)
        {
            Convolve(image, new int[,] { { 0, -1, 0 }, { -1, 5, -1 }, { 0, -1, 0 } });
        }
    }

    public class Erosion : BaseInPlaceFilter
    {
        internal override void Process(Pixels image)
        {
            Morph(image, true);
        }
    }

    public class Dilatation : BaseInPlaceFilter
    {
        internal override void Process(Pixels image)
        {
            Morph(image, false);
        }
    }

    /// <summary>
    /// Erosion, then dilatation: removes specks smaller than the 3x3 square.
    /// </summary>
    public class Opening : BaseInPlaceFilter
    {
        internal override void Process(Pixels image)
        {
            Morph(image, true);
            Morph(image, false);
        }
    }

    /// <summary>
    /// Dilatation, then erosion: fills gaps smaller than the 3x3 square.
    /// </summary>
    public class Closing : BaseInPlaceFilter
    {
        internal override void Process(Pixels image)
        {
            Morph(image, false);
            Morph(image, true);
        }
    }

    /// <summary>
    /// Stretches each color channel linearly so that its darkest value becomes 0 and its brightest 255.
    /// </summary>
    public class ContrastStretch : BaseInPlaceFilter
    {
        internal override void Process(Pixels image)
        {
            for (int ch = 0; ch < image.ColorChannels; ch++)
            {
                int min = 255, max = 0;
                for (int i = ch; i < image.Data.Length; i += image.Channels)
                {
                    min = Math.Min(min, image.Data[i]);
                    max = Math.Max(max, image.Data[i]);
                }
                if (max == min)
                {
                    continue;
                }
                for (int i = ch; i < image.Data.Length; i += image.Channels)
                {
                    image.Data[i] = Clamp((image.Data[i] - min) * 255.0 / (max - min));
                }
            }
        }
    }

    /// <summary>
    /// Bradley's adaptive threshold of an 8bpp image: a pixel becomes 0 when it is darker than the
    /// mean of the window around it by more than the brightness difference limit, else 255.
    /// </summary>
    public class BradleyLocalThresholding : BaseInPlaceFilter
    {
        public int WindowSize { get; set; } = 41;
        public float PixelBrightnessDifferenceLimit { get; set; } = 0.15f;

        internal override void Process(Pixels image)
        {
            image.RequireGray();
            int w = image.Width, h = image.Height;
            long[] integral = new long[(w + 1) * (h + 1)];
            for (int y = 0; y < h; y++)
            {
                long row = 0;
                for (int x = 0; x < w; x++)
                {
                    row += image.Data[y * w + x];
                    integral[(y + 1) * (w + 1) + x + 1] = integral[y * (w + 1) + x + 1] + row;
                }
            }
            int r = WindowSize / 2;
            for (int y = 0; y < h; y++)
            {
                int y1 = Math.Max(0, y - r), y2 = Math.Min(h - 1, y + r);
                for (int x = 0; x < w; x++)
                {
                    int x1 = Math.Max(0, x - r), x2 = Math.Min(w - 1, x + r);
                    long sum = integral[(y2 + 1) * (w + 1) + x2 + 1] - integral[y1 * (w + 1) + x2 + 1] - integral[(y2 + 1) * (w + 1) + x1] + integral[y1 * (w + 1) + x1];
                    double mean = (double)sum / ((x2 - x1 + 1) * (y2 - y1 + 1));
                    int i = y * w + x;
                    image.Data[i] = image.Data[i] < mean * (1.0 - PixelBrightnessDifferenceLimit) ? (byte)0 : (byte)255;
                }
            }
        }
    }

    /// <summary>
    /// Sepia tone of a color image.
    /// </summary>
    public class Sepia : BaseInPlaceFilter
    {
        internal override void Process(Pixels image)
        {
            if (image.Channels == 1)
            {
                throw new ArgumentException("Unsupported pixel format of the source image: a color image is needed.");
            }
            for (int i = 0; i < image.Data.Length; i += image.Channels)
            {
                double b = image.Data[i], g = image.Data[i + 1], r = image.Data[i + 2];
                image.Data[i + 2] = Clamp(0.393 * r + 0.769 * g + 0.189 * b);
                image.Data[i + 1] = Clamp(0.349 * r + 0.686 * g + 0.168 * b);
                image.Data[i] = Clamp(0.272 * r + 0.534 * g + 0.131 * b);
            }
        }
    }

    /// <summary>
    /// Binarizes an 8bpp image at the threshold found from image statistics: the mean of the
    /// pixels weighted by their local gradient.
    /// </summary>
    public class SISThreshold : BaseInPlaceFilter
    {
        internal override void Process(Pixels image)
        {
            image.RequireGray();
            int w = image.Width, h = image.Height;
            double weightTotal = 0, total = 0;
            for (int y = 1; y < h - 1; y++)
            {
                for (int x = 1; x < w - 1; x++)
                {
                    int ex = Math.Abs(image.Gray(x + 1, y) - image.Gray(x - 1, y));
                    int ey = Math.Abs(image.Gray(x, y + 1) - image.Gray(x, y - 1));
                    int weight = Math.Max(ex, ey);
                    weightTotal += weight;
                    total += weight * image.Gray(x, y);
                }
            }
            Binarize(image, weightTotal == 0 ? 0 : (int)(total / weightTotal));
        }
    }

    /// <summary>
    /// Binarizes an 8bpp image at Otsu's threshold, the one that maximizes the variance between
    /// the dark and the bright class.
    /// </summary>
    public class OtsuThreshold : BaseInPlaceFilter
    {
        internal override void Process(Pixels image)
        {
            image.RequireGray();
            long[] histogram = new long[256];
            foreach (byte v in image.Data)
            {
                histogram[v]++;
            }
            long count = image.Data.Length;
            double sumAll = 0;
            for (int i = 0; i < 256; i++)
            {
                sumAll += i * (double)histogram[i];
            }
            double sumDark = 0, best = -1;
            long dark = 0;
            int threshold = 0;
            for (int t = 1; t < 256; t++)
            {
                dark += histogram[t - 1];
                sumDark += (t - 1) * (double)histogram[t - 1];
                long bright = count - dark;
                if (dark == 0 || bright == 0)
                {
                    continue;
                }
                double meanDark = sumDark / dark, meanBright = (sumAll - sumDark) / bright;
                double between = (double)dark * bright * (meanDark - meanBright) * (meanDark - meanBright);
                if (between > best)
                {
                    best = between;
                    threshold = t;
                }
            }
            Binarize(image, threshold);
        }
    }

    /// <summary>
    /// Fills the pixels of a color image whose red, green and blue all lie in their ranges (or,
    /// with FillOutsideRange, the other pixels) with FillColor.
    /// </summary>
    public class ColorFiltering : BaseInPlaceFilter
    {
        public IntRange Red { get; set; } = new IntRange(0, 255);
        public IntRange Green { get; set; } = new IntRange(0, 255);
        public IntRange Blue { get; set; } = new IntRange(0, 255);
        public Color FillColor { get; set; } = Color.Black;
        public bool FillOutsideRange { get; set; } = true;

        internal override void Process(Pixels image)
        {
            if (image.Channels == 1)
            {
                throw new ArgumentException("Unsupported pixel format of the source image: a color image is needed.");
            }
            for (int i = 0; i < image.Data.Length; i += image.Channels)
            {
                bool inside = Red.IsInside(image.Data[i + 2]) && Green.IsInside(image.Data[i + 1]) && Blue.IsInside(image.Data[i]);
                if (inside != FillOutsideRange)
                {
                    image.Data[i + 2] = FillColor.R;
                    image.Data[i + 1] = FillColor.G;
                    image.Data[i] = FillColor.B;
                }
            }
        }
    }

    /// <summary>
    /// Resizes to the given size, each new pixel taking the nearest source pixel.
    /// </summary>
    public class ResizeNearestNeighbor : IFilter
    {
        private readonly int newWidth;
        private readonly int newHeight;

        public ResizeNearestNeighbor(int newWidth, int newHeight)
        {
            this.newWidth = newWidth;
            this.newHeight = newHeight;
        }

        public Bitmap Apply(Bitmap image)
        {
            Pixels source = Pixels.Read(image);
            Pixels result = new Pixels(newWidth, newHeight, source.Channels);
            for (int y = 0; y < newHeight; y++)
            {
                int sy = (int)((long)y * source.Height / newHeight);
                for (int x = 0; x < newWidth; x++)
                {
                    int sx = (int)((long)x * source.Width / newWidth);
                    Buffer.BlockCopy(source.Data, source.Index(sx, sy), result.Data, result.Index(x, y), source.Channels);
                }
            }
            return result.ToBitmap();
        }
    }
}
