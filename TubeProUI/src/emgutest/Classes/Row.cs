/*
 * Row is one horizontal line of grouped tubes, with its Y and its index in the final row list.
 * CompareRow orders rows by Y, ascending or descending, for List.Sort.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Collections;

namespace emgutest.Classes
{
    public class Row
    {
        /// <summary>
        /// Index is the position after sorting and gap filling, so inserted empty rows take numbers
        /// too.
        /// </summary>
        public int Index;
        /// <summary>
        /// Y comes from the first tube of the row, or is interpolated for an inserted row.
        /// </summary>
        public double Y;
        public int GridIndex;
        public List<Tube> Tubes = new List<Tube>();
    }

    public  class CompareRow : IComparer<Row>
    {
        public enum SortOrderEnum { Asc = 0, Desc = 1 }
        public enum SortByEnum { X = 0, Y = 1 }
        public SortOrderEnum SortOrder = SortOrderEnum.Asc;
        public SortByEnum SortBy = SortByEnum.Y;

        /// <summary>
        /// Returns 0 for two non-null rows with equal Y; List.Sort is not stable, so rows of equal Y
        /// may come out in either order.
        /// </summary>
        public int Compare(Row x, Row y)
        {
            try
            {
                // A null row skips every test and compares as equal to anything.
                if (x != null && y != null)
                {
                    if (SortBy == SortByEnum.Y) //Sort by Y
                    {
                        if (SortOrder == SortOrderEnum.Asc)
                        {
                            if (x.Y > y.Y)
                                return 1;
                            else if (x.Y < y.Y)
                                return -1;
                            else
                                return 0;
                        }
                        else
                        {
                            // Descending order swaps the signs of the ascending result.
                            if (x.Y > y.Y)
                                return -1;
                            else if (x.Y < y.Y)
                                return 1;
                            else
                                return 0;
                        }
                    }
                }
                // With SortBy X every pair reaches this line, so the order after sorting is left
                // to List.Sort.
                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
}
