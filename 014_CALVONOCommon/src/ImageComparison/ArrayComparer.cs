/*
 * Orders two 2D arrays by their elements, row by row, so arrays holding the same values compare as
 * equal.
 */
using System;
using System.Collections.Generic;

namespace CALVONO.Common.ImageComparison
{
    // compares 2d arrays element by element
    internal class ArrayComparer<T> : IComparer<T[,]> where T : IComparable
    {
        public int Compare(T[,] array1, T[,] array2)
        {
            for (int x = 0; x < array1.GetLength(0); x++)
            {
                for (int y = 0; y < array2.GetLength(1); y++)
                {
                    // The first differing element decides the result; for [[1,2]] against [[1,3]]
                    // this returns a negative value.
                    int comparison = array1[x, y].CompareTo(array2[x, y]);
                    if (comparison != 0)
                    {
                        return comparison;
                    }
                }
            }
            return 0;
        }
    }
}
