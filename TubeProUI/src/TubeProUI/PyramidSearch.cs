/*
 * Matches a template against an image after shrinking both by the same integer divisor, then keeps
 * matches whose size is close to the shrunken image size. It returns null if either bitmap is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using AForge.Imaging;
using AForge.Imaging.Filters;

namespace TubeProUI
{
    public static class PyramidSearch
    {
        public static List<TemplateMatch> doPyramidSearch(this Bitmap template, Bitmap image, float similarityThreshold, int divisor, int epsilon)
        {
            if (image != null && template != null)
            {
                // Both sizes use integer division, so divisor 0 throws. Match rectangles are in
                // the reduced scale and must be multiplied by divisor to map back.
                TemplateMatch[] vs = new ExhaustiveTemplateMatching(similarityThreshold).ProcessImage(new ResizeNearestNeighbor(template.Width / divisor, template.Height / divisor).Apply(template), new ResizeNearestNeighbor(image.Width / divisor, image.Height / divisor).Apply(image));
                List<TemplateMatch> templateMatches = new List<TemplateMatch>();

                foreach (var v in vs)
                {
                    var rect = v.Rectangle;
                    // Example: image 400×300 with divisor 4 gives 100×75, and a 98×74 match with
                    // epsilon 3 is kept.
                    if (Math.Abs(image.Width / divisor - rect.Width) < epsilon && Math.Abs(image.Height / divisor - rect.Height) < epsilon)
                    {
                        templateMatches.Add(v);
                    }
                }
                return templateMatches;
            }
            return null;
        }

    }

}
