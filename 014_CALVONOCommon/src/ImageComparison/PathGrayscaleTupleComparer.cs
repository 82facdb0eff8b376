using System;
using System.Collections.Generic;

namespace CALVONO.Common.ImageComparison
{    
    // compares image paths by comparing the 2d arrays at Item2
    internal class PathGrayscaleTupleComparer : IComparer<Tuple<string, byte[,]>>
    {
        private static ArrayComparer<byte> _comparer = new ArrayComparer<byte>();

        public int Compare(Tuple<string, byte[,]> x, Tuple<string, byte[,]> y)
        {
            // Ordering ignores the path in Item1, so two different files with equal grayscale
            // arrays compare as 0.
            return _comparer.Compare(x.Item2, y.Item2);
        }
    }
}
