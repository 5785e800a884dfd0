/*
 * Column is one vertical line of grouped tubes, with its X and its position in the sorted column
 * list. CompareColumn orders columns by X for List.Sort, ascending or descending, and
 * MapAlignmentRaw uses it to number columns from left to right.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Collections;

namespace emgutest.Classes
{
    /// <summary>
    /// X is taken from the column's first tube, and inserted gap columns get an interpolated X and
    /// no tubes.
    /// </summary>
    public class Column
    {
        public int Index;
        public double X;
        public int GridIndex;
        public List<Tube> Tubes = new List<Tube>();
    }

  

    public  class CompareColumn : IComparer<Column>
    {
        public enum SortOrderEnum { Asc = 0, Desc = 1 }
        public enum SortByEnum { X = 0, Y = 1 }
        public SortOrderEnum SortOrder = SortOrderEnum.Asc;
        public SortByEnum SortBy = SortByEnum.X;

        /// <summary>
        /// Equal X yields 0, and SortBy Y makes every pair compare equal.
        /// </summary>
        public int Compare(Column x, Column y)
        {
            // A null column makes x.X throw, and the catch turns that into 0, so the null column
            // sorts as equal to the other.
            try
            {
                if(SortBy == SortByEnum.X) //Sort by X
                {
                    if (SortOrder == SortOrderEnum.Asc)
                    {
                        if (x.X > y.X)
                            return 1;
                        else if (x.X < y.X)
                            return -1;
                        else
                            return 0;
                    }
                    else
                    {
                        // Descending order only swaps the signs of the ascending result.
                        if (x.X > y.X)
                            return -1;
                        else if (x.X < y.X)
                            return 1;
                        else
                            return 0;
                    }
                }

                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
}
