/*
 * Fixes GenericSequence's first type argument to int? and leaves the item type U open.
 */
using System;

namespace Consumer.Common.Misc.Sequences
{
    [Serializable]
    public class Sequence32<U> : GenericSequence<int?, U>
    {
        public Sequence32()
            : base()
        { }

        public Sequence32(U value)
            : base(value)
        { }
    }
}
