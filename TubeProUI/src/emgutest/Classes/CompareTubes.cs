/*
 * Orders tubes by X or Y, ascending or descending, for List.Sort. MapAlignmentRaw uses it to set
 * the order in which tubes seed rows and columns, and to order the tubes within each row by X. A
 * tie is never reported as 0, because equal values fall into the ">=" branch.
 */
using System.Collections.Generic;

namespace emgutest.Classes
{
    public class CompareTubes : IComparer<Tube>
    {
        public enum SortOrderEnum { Asc = 0, Desc = 1 }
        public enum SortByEnum { X = 0, Y = 1 }
        public SortOrderEnum SortOrder = SortOrderEnum.Asc;
        public   SortByEnum SortBy= SortByEnum.X;

        public int Compare(Tube x, Tube y)
        {
            try
            {
                if(SortBy == SortByEnum.X) //Sort by X
                {
                    if (SortOrder == SortOrderEnum.Asc)
                    {
                        // Ascending: a tie returns 1. For example, X values 5 and 5 give 1, and
                        // Compare(a, a) is also 1.
                        if (x.X >= y.X)
                            return 1;
                        else
                            return -1;
                    }
                    else
                    {
                        // Descending returns the opposite sign for every pair, ties included.
                        if (x.X >= y.X)
                            return -1;
                        else
                            return 1;
                    }
                }

                if (SortBy == SortByEnum.Y) //Sort by Y
                {
                    if (SortOrder == SortOrderEnum.Asc)
                    {
                        if (x.Y >= y.Y)
                            return 1;
                        else
                            return -1;
                    }
                    else
                    {
                        if (x.Y >= y.Y)
                            return -1;
                        else
                            return 1;
                    }
                }

                // This line is reached only when SortBy holds a value outside the enum.
                return 0;

            }
            catch
            {
                // A null tube throws on field access, and the catch reports that pair as 0.
                return 0;
            }
        }
    }
}
