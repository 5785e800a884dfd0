/*
 * Writes each shape as a DXF CIRCLE entity on layer "0" inside a single ENTITIES section, with
 * each value on its own line after its group code.
 */
using System.Collections.Generic;
using static TubeProUI.ShapeLayout;

namespace FileImportExport.Types
{
    public class DXF
    {
       public void Write(string fileName, List<Shape> shapes, double scale, double xoffset, double yoffset)
       {
           System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName);
           sw.WriteLine("0");
           sw.WriteLine("SECTION");
           sw.WriteLine("2");
           sw.WriteLine("ENTITIES");
           foreach (var shape in shapes)
           {
               sw.WriteLine("0");
               sw.WriteLine("CIRCLE");
               sw.WriteLine("8");sw.WriteLine("0");
               sw.WriteLine("10");sw.WriteLine((xoffset + shape.X) * scale);
               // Y is negated after offsetting and scaling, so a shape at Y = 5 with yoffset 0 and
               // scale 2 is written at -10.
               sw.WriteLine("20");sw.WriteLine(-(yoffset + shape.Y) * scale);
               sw.WriteLine("30"); sw.WriteLine(0);
               sw.WriteLine("40"); sw.WriteLine(shape.Radius * scale);
           }
           sw.WriteLine("0");
           sw.WriteLine("ENDSEC");
           sw.Close();
       }
    }
}
