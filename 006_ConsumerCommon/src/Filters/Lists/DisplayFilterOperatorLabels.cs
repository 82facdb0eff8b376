/*
 * Optional label overrides for the seven operators in DisplayFilterOperatorList; a property left
 * null or empty keeps the operator's default description.
 */
namespace Consumer.Common.Filters.Lists
{
    public class DisplayFilterOperatorLabels
    {
        public string EqualsText { get; set; }

        public string NotEqualToText { get; set; }

        public string ContainsText { get; set; }

        public string LessThanText { get; set; }

        public string LessThanOrEqualToText { get; set; }

        public string GreaterThanText { get; set; }

        public string GreaterThanOrEqualToText { get; set; }
    }
}
