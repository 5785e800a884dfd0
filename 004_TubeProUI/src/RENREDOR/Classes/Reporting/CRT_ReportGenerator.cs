using System;
using System.Collections.Generic;
using System.Linq;

namespace RENREDOR.Classes.Reporting
{
    public class CRT_ReportGenerator
    {
        /// <summary>
        /// Makes one chart point per distinct value, labelled with its count. Example:
        /// ["a","b","a"] gives "a (2)" with value 2 and "b (1)" with value 1.
        /// </summary>
        private List<DevExpress.XtraCharts.SeriesPoint> getGroupedValuesAsPoints(List<string> values, double precision)
        {
            List<DevExpress.XtraCharts.SeriesPoint> pts = new List<DevExpress.XtraCharts.SeriesPoint>();
            try
            {
                // Distinct keeps the order of first appearance, so points follow the input order.
                // The precision argument is not used here.
                string[] array = values.ToArray().Cast<String>().Distinct().ToArray();
                foreach (var ux in array)
                {
                    int o = 0;
                    // Each distinct value rescans the whole list, so the cost grows with the
                    // square of the list length.
                    foreach (string u in values)
                    {
                        if (ux == u)
                        {
                            o++;
                        }
                    }
                    DevExpress.XtraCharts.SeriesPoint pt = new DevExpress.XtraCharts.SeriesPoint(ux + " (" + o.ToString() + ")", (double)o);
                    pts.Add(pt);

                }
                return pts;
            }
            catch
            {
                // On error the points built so far are returned.
                return pts;
            }

        }
        private enum SourceType
        {
            Macro = 0,
            Counter = 1,
            Column = 2
        }
    }

}
