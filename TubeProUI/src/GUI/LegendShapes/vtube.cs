/*
 * Exposes a fixed sequence of characters as a list of single-character strings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using Entity = devDept.Eyeshot.Entities.Entity;

namespace GUI.LegendShapes
{
    public class vtube
    {
        public List<string> CharList
        {
            // Each read builds a new list from the literal, in its order, so changing one returned
            // list does not affect later reads.
            get
            {
                return "\"#$%&'()*-./0123456+7<=>?@ABCDEFGHIJKLMNOPQRSTUVW\\]^_`abcdefghijklmnopqrstuvwxÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖ×ØÙÚÛÜÝ".Select(c => c.ToString()).ToList();
            }
        }
    }
}
