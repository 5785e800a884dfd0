/*
 * Holds one working bitmap and runs an image-analysis pipeline on it: AForge filters change or
 * replace currentImage, markKnownForms finds blobs of the chosen shape and fills Circles or
 * Polygons, and the "average" methods pick one representative match for GetShapeImage to crop. The
 * usual order is to supply an image, optionally run filters, call markKnownForms, then call
 * GetShapeImage or GetAverageShapeRadius. Results live in shared fields, so each markKnownForms
 * call replaces the previous matches. When nothing is found, lastGoodTubeRadius and
 * lastGoodTubeImage keep the previous good result. Dispose releases both the working image and the
 * last crop.
 */
using AForge;
using AForge.Imaging;
using AForge.Imaging.Filters;
using AForge.Math.Geometry;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Point = System.Drawing.Point;

namespace TubeProUI
{
    internal class PictureModificator:IDisposable
    {
        #region Variables
        /// <summary>
        /// Supplies the default radius, the blob size limit, the gray coefficient and the
        /// shape-checker limits; it stays null when the Bitmap constructor is used.
        /// </summary>
        private Project _project = null;
        /// <summary>
        /// Most recent crop from GetShapeImage; it is returned to callers while this instance still
        /// owns it, and Dispose releases it.
        /// </summary>
        private Bitmap lastGoodTubeImage = null;
        /// <summary>
        /// Used to pop out if there was some detected but rejected circle or polygon.
        /// </summary>
        public void DisposeCurrentImage()
        {
            // The field still points at the disposed bitmap afterwards, so the null checks in the
            // filter methods still pass; assign a new image with setCurrentImage before further
            // processing.
            try {
                if (currentImage != null)
                {
                    currentImage.Dispose();
                }
            }
            catch { }
        }

        public int CircleCount { get { return Circles.Count; } }
        public int PolyCount { get { return Polygons.Count; } }
        /// <summary>
        /// The image that every filter and detector reads; a caller's bitmap placed here becomes
        /// owned by this instance, because Dispose releases it.
        /// </summary>
        public Bitmap currentImage = null;
        /// <summary>
        /// Fallback radius returned when no match exists; it is overwritten each time an average
        /// circle or polygon is chosen.
        /// </summary>
        public double lastGoodTubeRadius = 10;
        /// <summary>
        /// Minimum blob width and height in pixels used by markKnownForms; with 16, a 15×40 blob is
        /// discarded.
        /// </summary>
        public int Tolerance = 16;
        /// <summary>
        /// Used for all three channel weights of Grayscale; with the default 0.01 a white pixel
        /// becomes about 0.01·765 = 7.65, which is very dark gray.
        /// </summary>
        public double GrayValue = 0.01;

        private BlobCounter bCounter = new BlobCounter();
        public bool DrawCircles = true;
        public List<Circle> Circles = new List<Circle>();
        public List<Polygon> Polygons = new List<Polygon>();

        /// <summary>
        /// Detected circle: centre X, Y and radius R in pixels of the working image.
        /// </summary>
        public class Circle
        {
            public Double X;
            public Double Y;
            public Double R;
        }
        /// <summary>
        /// Detected polygon: Points holds the corners, X and Y the bounding-box centre, R and R2
        /// the half width and half height, and Type the subtype reported for the convex hull.
        /// </summary>
        public class Polygon
        {
            public Point[] Points;
            public Double X;
            public Double Y;
            public Double R;
            public Double R2;
            public PolygonSubType Type;
        }
        public bool ApplyFilters = true;
        #endregion
        /// <summary>
        /// Leaves _project null, so any markKnownForms call for Circle, Rectangle or Triangle
        /// throws inside its try block and returns false.
        /// </summary>
        public PictureModificator(Bitmap currentImage)
        {
            this.currentImage = currentImage;
        }
        public PictureModificator(Project project)
        {
            currentImage = null;
            _project = project;
            lastGoodTubeRadius = _project.DefaultTubeRadius;
            
            Tolerance = _project.analysisSize;
            GrayValue = _project.analysisGrayValue;
        }

        
        /// <summary>
        /// Runs a Hough circle transform for a single radius, rounded to int, on a grayscale copy,
        /// so currentImage itself is not changed. GetCirclesByRelativeIntensity(1) returns only the
        /// circles whose accumulator value equals the strongest one found.
        /// </summary>
        public HoughCircle[] CheckForHoughCircles(double radius)
        {
            HoughCircle[] houghCircle = null;
            HoughCircleTransformation transform = new HoughCircleTransformation(Convert.ToInt32(radius));
            Bitmap ImageToCheck = new Grayscale(GrayValue, GrayValue, GrayValue).Apply(currentImage);
            transform.ProcessImage(ImageToCheck);
            ImageToCheck.Dispose();
            ImageToCheck = null;
            using (Bitmap houghMap = transform.ToBitmap())
            {
                houghCircle = transform.GetCirclesByRelativeIntensity(1);
            }
            return houghCircle;
        }

        public bool applySobelEdgeFilter()
        {
            if (currentImage != null)
            {
                try
                {
                    // Sobel works only on 8bpp indexed images, so applyGrayscale must run first;
                    // any other format returns false without changing the image.
                    if (currentImage.PixelFormat == PixelFormat.Format8bppIndexed)
                    {
                        SobelEdgeDetector filter = new SobelEdgeDetector();
                        // Stretches the edge magnitudes over the full 0–255 range.
                        filter.ScaleIntensity = true;
                        filter.ApplyInPlace(currentImage);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                { return false; }
            }
            return false;
        }
        /// <summary>
        /// Like the other apply methods below, this filters currentImage in place and returns true.
        /// Any exception from the filter, such as an unsupported pixel format, is swallowed and
        /// reported as false, and a null image also gives false.
        /// </summary>
        public bool applyCannyEdgeFilter()
        {
            if (currentImage != null)
            {
                try
                {
                    CannyEdgeDetector filter = new CannyEdgeDetector();
                    filter.ApplyInPlace(currentImage);
                    return true;
                }
                catch
                { return false; }
            }
            return false;
        }
        public bool applyEdgeFilter()
        {
            if (currentImage != null)
            {
                try
                {
                    Edges filter = new Edges();
                    filter.ApplyInPlace(currentImage);
                    return true;
                }
                catch { return false; }
            }
            return false;
        }

        public bool applyErosionFilter()
        {
            if (currentImage != null)
            {
                try
                {
                    Erosion filter = new Erosion();
                    filter.ApplyInPlace(currentImage);
                    return true;
                }
                catch { return false; }
            }
            return false;
        }

        public bool applyClosingFilter()
        {
            if (currentImage != null)
            {
                try
                {
                    Closing filter = new Closing();
                    filter.ApplyInPlace(currentImage);
                    return true;
                }
                catch { return false; }
            }
            return false;
        }

        public bool applyOpeningFilter()
        {
            if (currentImage != null)
            {
                try
                {
                    Opening filter = new Opening();
                    filter.ApplyInPlace(currentImage);
                    return true;
                }
                catch { return false; }
            }
            return false;
        }

        public bool applyDilatationFilter()
        {
            if (currentImage != null)
            {
                try
                {
                    Dilatation filter = new Dilatation();
                    filter.ApplyInPlace(currentImage);
                    return true;
                }
                catch { return false; }
            }
            return false;
        }

        public bool applyContrastStretchFilter()
        {
            if (currentImage != null)
            {
                try
                {
                    ContrastStretch filter = new ContrastStretch();
                    filter.ApplyInPlace(currentImage);
                    return true;
                }
                catch { return false; }
            }
            return false;
        }


        public bool applyBradleyLocalFilter()
        {
            if (currentImage != null)
            {
                try
                {
                    BradleyLocalThresholding filter = new BradleyLocalThresholding();
                    filter.ApplyInPlace(currentImage);
                    return true;
                }
                catch { return false; }
            }
            return false;
        }

        public bool applySharpenFilter()
        {
            if (currentImage != null)
            {
                try
                {
                    Sharpen filter = new Sharpen();
                    filter.ApplyInPlace(currentImage);
                    return true;
                }
                catch { return false; }
            }
            return false;
        }

        public bool applySepia()
        {
            // Unlike the other filters, this returns true when currentImage is null.
            try
            {
                if (currentImage != null)
                {
                    Sepia filter = new Sepia();
                    filter.ApplyInPlace(currentImage);
                }
                return true;
            }
            catch { return false; }
        }


        public bool applyGrayscale(int index)
        {
            if (currentImage != null)
            {
                try
                {
                    FiltersSequence applySequence;
                    Grayscale grayscale = new Grayscale(GrayValue, GrayValue, GrayValue);

                    // Replaces currentImage with a new 8-bit bitmap; the previous bitmap is not
                    // disposed here, so its supplier keeps ownership of it.
                    currentImage = grayscale.Apply(currentImage);
                    Bitmap grayImage = currentImage;
                    applySequence = new FiltersSequence();
                    applySequence = new FiltersSequence();

                    // Index 2 applies SIS thresholding and 3 applies Otsu; any other value leaves
                    // just the grayscale image.
                    switch (index)
                    {
                        case 2: //SIS threshold

                            applySequence.Add(new SISThreshold());
                            currentImage = applySequence.Apply(currentImage);
                            break;

                        case 3: // otsu threshold 
                            applySequence.Add(new OtsuThreshold());
                            currentImage = applySequence.Apply(currentImage);
                            break;
                    }
                    // A threshold step produces a new bitmap, so the intermediate gray image is
                    // disposed; with no threshold step, both references point to the current
                    // image, which must be kept.
                    if (grayImage != currentImage)
                    {
                        grayImage.Dispose();
                    }

                    return true;
                }
                catch
                { return false; }
            }
            return false;
        }
        public void Reset()
        {
            // New lists are created rather than cleared, so references to the old lists held
            // elsewhere keep the previous matches.
            Circles = new List<Circle>();
            Polygons = new List<Polygon>();
        }
        /// <summary>
        /// Finds blobs in a copy of currentImage and keeps those that the shape checker accepts as
        /// the requested shape. Circles and Polygons are reset first. Shapes other than Circle,
        /// Rectangle and Triangle add nothing and still return true, and an exception returns false
        /// with the lists left empty.
        /// </summary>
        public bool markKnownForms(GUI.Elements.Symbol.SymbolShape shapeToMatch)
        {
            Reset();
            if (currentImage != null)
            {
                try
                {
                    // Works on a copy, so the colour filtering below leaves currentImage
                    // untouched.
                    Bitmap image = new Bitmap(currentImage);

                    Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
                    BitmapData bitmapData = image.LockBits(rect, ImageLockMode.ReadWrite, image.PixelFormat);

                    ColorFiltering filter = new ColorFiltering();

                    // Because FillOutsideRange is false, pixels whose red, green and blue values
                    // all lie in 0–64 are filled (black by default), so dark areas become
                    // background. BlobCounter treats black as background and counts the brighter
                    // regions that remain.
                    filter.Red = new IntRange(0, 64);
                    filter.Green = new IntRange(0, 64);
                    filter.Blue = new IntRange(0, 64);
                    filter.FillOutsideRange = false;

                    filter.ApplyInPlace(bitmapData);

                    BlobCounter blobCounter = new BlobCounter();
                    // Drops blobs narrower or shorter than Tolerance.
                    blobCounter.FilterBlobs = true;
                    blobCounter.MinHeight = Tolerance;
                    blobCounter.MinWidth = Tolerance;
                    blobCounter.ProcessImage(bitmapData);
                    Blob[] blobs = blobCounter.GetObjectsInformation();
                    image.UnlockBits(bitmapData);

                    SimpleShapeChecker shapeCheck = new SimpleShapeChecker();
                    // The tolerances come from the project for each shape kind; only Rectangle
                    // sets LengthError, so the other shapes keep the checker's default for it.
                    if(shapeToMatch== GUI.Elements.Symbol.SymbolShape.Circle)
                    {
                        shapeCheck.AngleError = _project.shapeCheckerAngleErrorCircle;
                        shapeCheck.RelativeDistortionLimit = _project.shapeCheckerRelativeDistortionLimitCircle;
                        shapeCheck.MinAcceptableDistortion = _project.shapeCheckerMinAcceptableDistortionCircle;
                    }
                    else if (shapeToMatch == GUI.Elements.Symbol.SymbolShape.Rectangle)
                    {
                        shapeCheck.LengthError = _project.shapeCheckerLengthErrorRect;
                        shapeCheck.AngleError = _project.shapeCheckerAngleErrorRect;
                        shapeCheck.RelativeDistortionLimit = _project.shapeCheckerRelativeDistortionLimitRect;
                        shapeCheck.MinAcceptableDistortion = _project.shapeCheckerMinAcceptableDistortionRect;
                    }
                    else if (shapeToMatch == GUI.Elements.Symbol.SymbolShape.Triangle)
                    {
                        shapeCheck.AngleError = _project.shapeCheckerAngleErrorTri;
                        shapeCheck.RelativeDistortionLimit = _project.shapeCheckerRelativeDistortionLimitTri;
                        shapeCheck.MinAcceptableDistortion = _project.shapeCheckerMinAcceptableDistortionTri;
                    }
                    // Edge points of each blob are tested against the requested shape only, so a
                    // circle search never fills Polygons and the reverse.
                    for (int i = 0, n = blobs.Length; i < n; i++)
                    {
                        List<IntPoint> edgePoints = blobCounter.GetBlobsEdgePoints(blobs[i]);
                        if (shapeToMatch == GUI.Elements.Symbol.SymbolShape.Circle)
                        {
                            if (shapeCheck.IsCircle(edgePoints, out AForge.Point center, out float radius))
                            {
                                Circle add = new Circle();
                                add.R = radius;
                                add.X = center.X;
                                add.Y = center.Y;
                                Circles.Add(add);
                            }
                        }
                        else
                        {
                            if (shapeCheck.IsConvexPolygon(edgePoints, out List<IntPoint> conners))
                            {
                                // The subtype is taken from the convex-polygon corners before
                                // IsTriangle and IsQuadrilateral overwrite conners with their own
                                // corner fits.
                                PolygonSubType subType = shapeCheck.CheckPolygonSubType(conners);
                                // A triangle is stored only when the caller asked for triangles;
                                // it needs no known subtype.
                                if (shapeCheck.IsTriangle(edgePoints, out conners) && shapeToMatch == GUI.Elements.Symbol.SymbolShape.Triangle)
                                {
                                    Polygon add = new Polygon();
                                    add.Points = ToPointsArray(conners);
                                    add.Type = subType;
                                    Rectangle rect2 = getPolygonBoundingRect(add);
                                    // Width and Height are ints, so the halves are truncated: a
                                    // 31×20 box at (100, 50) gives R=15, R2=10, X=115, Y=60.
                                    add.R = rect2.Width / 2;
                                    add.R2 = rect2.Height / 2;
                                    add.X = rect2.X + add.R;
                                    add.Y = rect2.Y + add.R2;
                                    Polygons.Add(add);
                                }
                                else if (shapeCheck.IsQuadrilateral(edgePoints, out conners) && shapeToMatch == GUI.Elements.Symbol.SymbolShape.Rectangle && subType != PolygonSubType.Unknown)
                                {
                                    Polygon add = new Polygon();
                                    add.Points = ToPointsArray(conners);
                                    add.Type = subType;
                                    Rectangle rect2 = getPolygonBoundingRect(add);
                                    add.R = rect2.Width / 2;
                                    add.R2 = rect2.Height / 2;
                                    add.X = rect2.X + add.R;
                                    add.Y = rect2.Y + add.R2;
                                    Polygons.Add(add);
                                }
                            }
                        }
                    }
                    image.Dispose();                    
                    return true;
                }
                catch { return false; }                
            }
            return false;
        }
        private  Point[] ToPointsArray(List<IntPoint> points)
        {
            Point[] array = new Point[points.Count];

            for (int i = 0, n = points.Count; i < n; i++)
            {
                array[i] = new Point(points[i].X, points[i].Y);
            }
            return array;
        }

        /// <summary>
        /// The old image is neither disposed nor copied; the new bitmap becomes the one Dispose
        /// will release.
        /// </summary>
        public void setCurrentImage(Bitmap currentImage)
        {
            this.currentImage = currentImage;
        }
        public Bitmap getCurrentImage()
        {
            return currentImage;
        }

        /// <summary>
        /// Crops the representative match out of currentImage and stores the crop as
        /// lastGoodTubeImage. With no match, it returns the previous crop, which is null before any
        /// success. Any exception, such as a zero-sized crop rectangle, returns null.
        /// </summary>
        public Bitmap GetShapeImage(int boundarySize,GUI.Elements.Symbol.SymbolShape shapeToMatch, double radius)
        {
            try
            {
                if (shapeToMatch == GUI.Elements.Symbol.SymbolShape.Circle)
                {
                    if (Circles.Count > 0)
                    {
                        int index = GetAverageCircle();
                        Bitmap original = currentImage;

                        // The square uses the caller's radius, not the detected R, plus
                        // boundarySize on each side: a centre at (100, 80) with radius 20 and
                        // boundary 5 gives x=80, y=60, s=50 and a crop rectangle of (75, 55, 50,
                        // 50).
                        int x = (int)(Circles[index].X - radius);
                        int y = (int)(Circles[index].Y - radius);
                        int s = ((int)(radius * 2) + boundarySize * 2);
                        Rectangle cropRect = new Rectangle(new Point(x - boundarySize, y - boundarySize), new Size(s, s));

                        lastGoodTubeImage = cropImage(original, cropRect);

                        return lastGoodTubeImage;
                    }
                    else
                    {
                        return lastGoodTubeImage;
                    }
                }
                else
                {
                    if (Polygons.Count > 0)
                    {
                        int index = GetAveragePolygon();
                        Bitmap original = currentImage;
                        Rectangle rect = getPolygonBoundingRect(Polygons[index]);

                        // The polygon crop is the bare bounding rectangle; boundarySize and radius
                        // only affect circles.
                        Rectangle cropRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                        lastGoodTubeImage = cropImage(original, cropRect);

                        return lastGoodTubeImage;
                    }
                    else
                    {
                        return lastGoodTubeImage;
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Expects at least one point; the size is max − min, so x values from 10 to 20 give a
        /// width of 10, not 11.
        /// </summary>
        private Rectangle getPolygonBoundingRect(Polygon p)
        {
            int MinX = int.MaxValue, MinY = int.MaxValue, MaxX = int.MinValue, MaxY = int.MinValue;
            foreach (Point pt in p.Points)
            {
                MinX = Math.Min(MinX, pt.X);
                MinY = Math.Min(MinY, pt.Y);
                MaxX = Math.Max(MaxX, pt.X);
                MaxY = Math.Max(MaxY, pt.Y);
            }

            return new Rectangle(MinX, MinY, MaxX - MinX, MaxY - MinY);
        }

        /// <summary>
        /// Updates the fallback radius from the chosen circle, or returns the last one (initially
        /// the project default or 10) when there are no circles.
        /// </summary>
        public double GetAverageCircleRadius()
        {
            if (Circles.Count > 0)
            {
                lastGoodTubeRadius = Circles[GetAverageCircle()].R;
            }
            return lastGoodTubeRadius;
        }

        public double GetAverageShapeRadius(GUI.Elements.Symbol.SymbolShape shapeToMatch)
        {
            if (shapeToMatch == GUI.Elements.Symbol.SymbolShape.Circle)
            {
                return GetAverageCircleRadius();
            }
            else
            {
                return GetAveragePolygonRadius();
            }
        }

        /// <summary>
        /// Picks a typical circle by radius. Radii are split at their mean into a lower group (≤
        /// mean) and an upper group, and each group is averaged to S1 and S2. The first circle with
        /// S1 ≤ R &lt; S2 is returned, or index 0. Example: radii 10, 12, 20 give mean 14, S1=11
        /// and S2=20, so index 1 (R=12) is chosen.
        /// </summary>
        public int GetAverageCircle()
        {
            double MinValue = double.MaxValue;
            double MaxValue = double.MinValue;
            double Avg = 0;
            foreach (Circle C in Circles)
            {
                MinValue = Math.Min(MinValue, C.R);
                MaxValue = Math.Max(MaxValue, C.R);
                Avg += C.R;
            }
            Avg /= Circles.Count;
            int A1 = 0, A2 = 0;
            double S1 = 0, S2 = 0;
            foreach (Circle C in Circles)
            {
                if (C.R <= Avg) //break points 
                {
                    A1++;
                    S1 += C.R;
                }
                if (C.R > Avg)
                {
                    A2++;
                    S2 += C.R;
                }
            }
            // With an empty upper group, for example when all radii are equal, S2 becomes 0/0 =
            // NaN, every comparison fails, and 0 is returned.
            S2 /= A2;
            S1 /= A1;
            int Count = 0;
            foreach (Circle C in Circles)
            {
                if (C.R >= (S1) && C.R < (S2))
                {
                    return Count;
                }
                Count++;
            }
            return 0;
        }

        public double GetAveragePolygonRadius()
        {
            if (Polygons.Count > 0)
            {
                lastGoodTubeRadius = Polygons[GetAveragePolygon()].R;
            }
            return lastGoodTubeRadius;
        }

        /// <summary>
        /// Same selection as GetAverageCircle, but based on bounding-box widths. Callers must
        /// ensure at least one polygon: Avg is an int, so an empty list throws
        /// DivideByZeroException.
        /// </summary>
        public int GetAveragePolygon()
        {
            int MinValue = int.MaxValue;
            int MaxValue = Int32.MinValue;
            int Avg = 0;

            foreach (Polygon p in Polygons)
            {
                Rectangle rect = getPolygonBoundingRect(p);
                MinValue = Math.Min(MinValue, rect.Width);
                MaxValue = Math.Max(MaxValue, rect.Width);
                // Overwrites each polygon's R with its truncated half width, replacing the value
                // set in markKnownForms.
                p.R = rect.Width / 2;
                Avg += rect.Width;
            }
            Avg /= Polygons.Count;
            int A1 = 0, A2 = 0;
            double S1 = 0, S2 = 0;
            foreach (Polygon p in Polygons)
            {
                // Avg is the integer mean of full widths, while this compares each half width R
                // against it. When no polygon falls in the upper group, S2 is NaN and index 0 is
                // returned.
                if (p.R <= Avg) //break points 
                {
                    A1++;
                    S1 += p.R;
                }
                if (p.R > Avg)
                {
                    A2++;
                    S2 += p.R;
                }
            }
            S2 /= A2;
            S1 /= A1;
            int Count = 0;
            foreach (Polygon p in Polygons)
            {
                if (p.R >= (S1) && p.R < (S2))
                {
                    return Count;
                }
                Count++;
            }
            return 0;
        }
        
        /// <summary>
        /// Copies the section into a new bitmap of the same size; parts of the section outside the
        /// source stay transparent. A zero width or height makes the Bitmap constructor throw.
        /// </summary>
        private Bitmap cropImage(Bitmap source, Rectangle section)
        {
            Bitmap bitmap = new Bitmap(section.Width, section.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.DrawImage(source, 0, 0, section, GraphicsUnit.Pixel);
            g.Dispose();
            return bitmap;
        }

        /// <summary>
        /// Gives the same count as CircleCount or PolyCount, chosen by shape.
        /// </summary>
        public int MatchCount(GUI.Elements.Symbol.SymbolShape shapeToLookFor)
        {
            if (shapeToLookFor == GUI.Elements.Symbol.SymbolShape.Circle)
            {
                return Circles.Count;
            }
            else
            {
                return Polygons.Count;
            }
        }

        /// <summary>
        /// Releases the last crop and the working image, including a bitmap passed in by a caller,
        /// so neither may be used afterwards. Errors during disposal are ignored.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _project = null;
                if (lastGoodTubeImage != null)
                {
                    lastGoodTubeImage.Dispose();
                }
                if (currentImage != null)
                {
                    currentImage.Dispose();
                }                
            }
            catch
            { }
        }
    }
}
