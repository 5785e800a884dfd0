// Stand-in for AForge.NET image processing (AForge.Imaging): blob counting, Hough circles and template matching in plain code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace AForge.Imaging
{
    using Math = System.Math;

    public class Blob
    {
        public Blob(int id, Rectangle rect)
        {
            ID = id;
            Rectangle = rect;
        }

        public int ID { get; }
        public Rectangle Rectangle { get; }
        public int Area { get; internal set; }
    }

    /// <summary>
    /// Finds the objects of an image: 8-connected areas of pixels brighter than the black background.
    /// </summary>
    public class BlobCounter
    {
        private int[] labels;
        private int width;
        private int height;
        private List<Blob> blobs = new List<Blob>();

        public bool FilterBlobs { get; set; }
        public int MinWidth { get; set; } = 1;
        public int MinHeight { get; set; } = 1;
        public int MaxWidth { get; set; } = int.MaxValue;
        public int MaxHeight { get; set; } = int.MaxValue;

        public int ObjectsCount => blobs.Count;

        public void ProcessImage(Bitmap image)
        {
            ProcessImage(Pixels.Read(image));
        }

        public void ProcessImage(BitmapData imageData)
        {
            ProcessImage(Pixels.Read(imageData));
        }

        private void ProcessImage(Pixels image)
        {
            width = image.Width;
            height = image.Height;
            labels = new int[width * height];
            blobs = new List<Blob>();
            int next = 0;
            Stack<int> stack = new Stack<int>();
            for (int start = 0; start < labels.Length; start++)
            {
                if (labels[start] != 0 || !IsObject(image, start))
                {
                    continue;
                }
                int id = ++next;
                int minX = int.MaxValue, minY = int.MaxValue, maxX = -1, maxY = -1, area = 0;
                labels[start] = id;
                stack.Push(start);
                while (stack.Count > 0)
                {
                    int i = stack.Pop();
                    int x = i % width, y = i / width;
                    area++;
                    minX = Math.Min(minX, x); maxX = Math.Max(maxX, x);
                    minY = Math.Min(minY, y); maxY = Math.Max(maxY, y);
                    for (int yy = Math.Max(0, y - 1); yy <= Math.Min(height - 1, y + 1); yy++)
                    {
                        for (int xx = Math.Max(0, x - 1); xx <= Math.Min(width - 1, x + 1); xx++)
                        {
                            int j = yy * width + xx;
                            if (labels[j] == 0 && IsObject(image, j))
                            {
                                labels[j] = id;
                                stack.Push(j);
                            }
                        }
                    }
                }
                Blob blob = new Blob(id, new Rectangle(minX, minY, maxX - minX + 1, maxY - minY + 1)) { Area = area };
                // Blobs that fail the filter are dropped here, but their pixels keep their labels
                // and the kept blobs keep their original IDs, so IDs can skip numbers. AForge.NET
                // instead clears the filtered-out objects and renumbers the rest from 1.
                if (!FilterBlobs || (blob.Rectangle.Width >= MinWidth && blob.Rectangle.Height >= MinHeight && blob.Rectangle.Width <= MaxWidth && blob.Rectangle.Height <= MaxHeight))
                {
                    blobs.Add(blob);
                }
            }
        }

        private static bool IsObject(Pixels image, int pixel)
        {
            int i = pixel * image.Channels;
            for (int ch = 0; ch < image.ColorChannels; ch++)
            {
                if (image.Data[i + ch] > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public Blob[] GetObjectsInformation()
        {
            return blobs.ToArray();
        }

        public Rectangle[] GetObjectsRectangles()
        {
            return blobs.ConvertAll(b => b.Rectangle).ToArray();
        }

        /// <summary>
        /// The blob's outermost pixels: the leftmost and rightmost of each row and the topmost and
        /// bottommost of each column, each point once.
        /// </summary>
        public List<IntPoint> GetBlobsEdgePoints(Blob blob)
        {
            Rectangle r = blob.Rectangle;
            HashSet<long> seen = new HashSet<long>();
            List<IntPoint> points = new List<IntPoint>();
            void Add(int x, int y)
            {
                if (seen.Add(((long)y << 32) | (uint)x))
                {
                    points.Add(new IntPoint(x, y));
                }
            }
            for (int y = r.Top; y < r.Bottom; y++)
            {
                int left = -1, right = -1;
                for (int x = r.Left; x < r.Right; x++)
                {
                    if (labels[y * width + x] == blob.ID)
                    {
                        if (left < 0)
                        {
                            left = x;
                        }
                        right = x;
                    }
                }
                if (left >= 0)
                {
                    Add(left, y);
                    Add(right, y);
                }
            }
            for (int x = r.Left; x < r.Right; x++)
            {
                int top = -1, bottom = -1;
                for (int y = r.Top; y < r.Bottom; y++)
                {
                    if (labels[y * width + x] == blob.ID)
                    {
                        if (top < 0)
                        {
                            top = y;
                        }
                        bottom = y;
                    }
                }
                if (top >= 0)
                {
                    Add(x, top);
                    Add(x, bottom);
                }
            }
            return points;
        }
    }

    public class HoughCircle : IComparable
    {
        public readonly int X;
        public readonly int Y;
        public readonly int Radius;
        public readonly short Intensity;
        public readonly double RelativeIntensity;

        public HoughCircle(int x, int y, int radius, short intensity, double relativeIntensity)
        {
            X = x;
            Y = y;
            Radius = radius;
            Intensity = intensity;
            RelativeIntensity = relativeIntensity;
        }

        public int CompareTo(object value)
        {
            return -Intensity.CompareTo(((HoughCircle)value).Intensity);
        }
    }

    /// <summary>
    /// Hough transform for circles of one radius: every non-black pixel of an 8bpp image votes for
    /// the centres at that radius around it; local peaks of the votes are the circles found.
    /// </summary>
    public class HoughCircleTransformation
    {
        private readonly int radiusToDetect;
        private short[] map;
        private int width;
        private int height;
        private short maxMapIntensity;
        private List<HoughCircle> circles = new List<HoughCircle>();

        public HoughCircleTransformation(int radiusToDetect)
        {
            this.radiusToDetect = radiusToDetect;
        }

        public short MinCircleIntensity { get; set; } = 10;
        public int LocalPeakRadius { get; set; } = 4;
        public short MaxIntensity => maxMapIntensity;
        public int CirclesCount => circles.Count;

        public void ProcessImage(Bitmap image)
        {
            Pixels pixels = Pixels.Read(image);
            pixels.RequireGray();
            width = pixels.Width;
            height = pixels.Height;
            map = new short[width * height];

            List<IntPoint> offsets = CircleOffsets(radiusToDetect);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (pixels.Data[y * width + x] == 0)
                    {
                        continue;
                    }
                    foreach (IntPoint o in offsets)
                    {
                        int cx = x + o.X, cy = y + o.Y;
                        if (cx >= 0 && cy >= 0 && cx < width && cy < height && map[cy * width + cx] < short.MaxValue)
                        {
                            map[cy * width + cx]++;
                        }
                    }
                }
            }
            maxMapIntensity = 0;
            foreach (short v in map)
            {
                maxMapIntensity = Math.Max(maxMapIntensity, v);
            }
            CollectCircles();
        }

        /// <summary>
        /// The distinct pixel offsets of a circle of the given radius (midpoint circle).
        /// </summary>
        private static List<IntPoint> CircleOffsets(int r)
        {
            HashSet<long> seen = new HashSet<long>();
            List<IntPoint> points = new List<IntPoint>();
            int x = r, y = 0, error = 1 - r;
            while (x >= y)
            {
                foreach (IntPoint p in new[] { new IntPoint(x, y), new IntPoint(y, x), new IntPoint(-y, x), new IntPoint(-x, y), new IntPoint(-x, -y), new IntPoint(-y, -x), new IntPoint(y, -x), new IntPoint(x, -y) })
                {
                    if (seen.Add(((long)p.Y << 32) | (uint)p.X))
                    {
                        points.Add(p);
                    }
                }
                y++;
                if (error < 0)
                {
                    error += 2 * y + 1;
                }
                else
                {
                    x--;
                    error += 2 * (y - x) + 1;
                }
            }
            return points;
        }

        /// <summary>
        /// Takes the strongest cells first; a cell within LocalPeakRadius of a circle already taken
        /// is not a new circle.
        /// </summary>
        private void CollectCircles()
        {
            circles = new List<HoughCircle>();
            List<int> candidates = new List<int>();
            for (int i = 0; i < map.Length; i++)
            {
                if (map[i] >= MinCircleIntensity)
                {
                    candidates.Add(i);
                }
            }
            candidates.Sort((a, b) => map[a] != map[b] ? map[b].CompareTo(map[a]) : a.CompareTo(b));
            foreach (int i in candidates)
            {
                int x = i % width, y = i / width;
                bool near = false;
                foreach (HoughCircle c in circles)
                {
                    if (Math.Abs(c.X - x) <= LocalPeakRadius && Math.Abs(c.Y - y) <= LocalPeakRadius)
                    {
                        near = true;
                        break;
                    }
                }
                if (!near)
                {
                    circles.Add(new HoughCircle(x, y, radiusToDetect, map[i], (double)map[i] / maxMapIntensity));
                }
            }
        }

        public HoughCircle[] GetMostIntensiveCircles(int count)
        {
            return circles.GetRange(0, Math.Min(count, circles.Count)).ToArray();
        }

        public HoughCircle[] GetCirclesByRelativeIntensity(double minRelativeIntensity)
        {
            return circles.FindAll(c => c.RelativeIntensity >= minRelativeIntensity).ToArray();
        }

        /// <summary>
        /// The votes as an 8bpp image, the strongest cell white.
        /// </summary>
        public Bitmap ToBitmap()
        {
            if (map == null)
            {
                // This stub throws InvalidOperationException here, while AForge.NET throws
                // ApplicationException when no image has been processed yet.
                throw new InvalidOperationException("The transform has not processed an image yet.");
            }
            Pixels result = new Pixels(width, height, 1);
            for (int i = 0; i < map.Length; i++)
            {
                result.Data[i] = maxMapIntensity == 0 ? (byte)0 : (byte)(map[i] * 255 / maxMapIntensity);
            }
            return result.ToBitmap();
        }
    }

    public class TemplateMatch
    {
        public TemplateMatch(Rectangle rect, float similarity)
        {
            Rectangle = rect;
            Similarity = similarity;
        }

        public Rectangle Rectangle { get; }
        public float Similarity { get; }
    }

    /// <summary>
    /// Compares the template with the image at every position: similarity is 1 minus the summed
    /// absolute channel difference over its largest possible value. Matches at or above the
    /// threshold come back best first.
    /// </summary>
    public class ExhaustiveTemplateMatching
    {
        public ExhaustiveTemplateMatching(float similarityThreshold)
        {
            SimilarityThreshold = similarityThreshold;
        }

        public float SimilarityThreshold { get; set; }

        public TemplateMatch[] ProcessImage(Bitmap image, Bitmap template)
        {
            Pixels source = Pixels.Read(image);
            Pixels pattern = Pixels.Read(template);
            // This stub also accepts 32bpp images, comparing only their colour channels, while
            // AForge.NET's ExhaustiveTemplateMatching accepts only 8bpp grayscale and 24bpp colour
            // images. For a format mismatch or an oversized template, AForge.NET throws
            // InvalidImagePropertiesException rather than ArgumentException.
            if (source.ColorChannels != pattern.ColorChannels)
            {
                throw new ArgumentException("The source image and the template must have the same pixel format.");
            }
            if (pattern.Width > source.Width || pattern.Height > source.Height)
            {
                throw new ArgumentException("The template's size must not exceed the size of the source image.");
            }
            int channels = source.ColorChannels;
            double maxDiff = (double)pattern.Width * pattern.Height * channels * 255;
            List<TemplateMatch> matches = new List<TemplateMatch>();
            for (int y = 0; y <= source.Height - pattern.Height; y++)
            {
                for (int x = 0; x <= source.Width - pattern.Width; x++)
                {
                    long diff = 0;
                    for (int ty = 0; ty < pattern.Height; ty++)
                    {
                        for (int tx = 0; tx < pattern.Width; tx++)
                        {
                            int si = source.Index(x + tx, y + ty), ti = pattern.Index(tx, ty);
                            for (int ch = 0; ch < channels; ch++)
                            {
                                diff += Math.Abs(source.Data[si + ch] - pattern.Data[ti + ch]);
                            }
                        }
                    }
                    float similarity = maxDiff == 0 ? 1f : (float)(1.0 - diff / maxDiff);
                    // This stub keeps every position at or above the threshold, so one good match
                    // also brings back its neighbouring offsets. AForge.NET keeps only positions
                    // whose similarity is a local maximum among their neighbours.
                    if (similarity >= SimilarityThreshold)
                    {
                        matches.Add(new TemplateMatch(new Rectangle(x, y, pattern.Width, pattern.Height), similarity));
                    }
                }
            }
            matches.Sort((a, b) => b.Similarity.CompareTo(a.Similarity));
            return matches.ToArray();
        }
    }
}
