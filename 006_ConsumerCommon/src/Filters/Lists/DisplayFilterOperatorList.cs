/*
 * Builds one display operator for each of seven filter operators, once per instance, from optional
 * labels, and hands out lists of them chosen by column type. All the lists share the same operator
 * objects, so changing one operator's Text shows in every list from this instance. The lists
 * themselves are new on each call and can be changed freely. GetByOperator searches the full list
 * of seven.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Common.Filters.Lists
{
    public class DisplayFilterOperatorList
    {
        private IDisplayFilterOperator displayEquals;
        private IDisplayFilterOperator displayNotEqualTo;
        private IDisplayFilterOperator displayContains;
        private IDisplayFilterOperator displayLessThan;
        private IDisplayFilterOperator displayLessThanOrEqualTo;
        private IDisplayFilterOperator displayGreaterThan;
        private IDisplayFilterOperator displayGreaterThanOrEqualTo;

        /// <summary>
        /// Called by both constructors; a null label throws here because each line reads one of its
        /// properties.
        /// </summary>
        private void Initialize(DisplayFilterOperatorLabels label)
        {
            this.displayEquals = new DisplayFilterOperator(FilterOperators.Equals, label.EqualsText);
            this.displayNotEqualTo = new DisplayFilterOperator(FilterOperators.NotEqualTo, label.NotEqualToText);
            this.displayContains = new DisplayFilterOperator(FilterOperators.Contains, label.ContainsText);
            this.displayLessThan = new DisplayFilterOperator(FilterOperators.LessThan, label.LessThanText);
            this.displayLessThanOrEqualTo = new DisplayFilterOperator(FilterOperators.LessThanOrEquals, label.LessThanOrEqualToText);
            this.displayGreaterThan = new DisplayFilterOperator(FilterOperators.GreaterThan, label.GreaterThanText);
            this.displayGreaterThanOrEqualTo = new DisplayFilterOperator(FilterOperators.GreaterThanOrEqual, label.GreaterThanOrEqualToText);
        }

        public DisplayFilterOperatorList()
        {
            // Empty labels leave every text to the enum description.
            DisplayFilterOperatorLabels label = new DisplayFilterOperatorLabels();
            Initialize(label);
        }

        public DisplayFilterOperatorList(DisplayFilterOperatorLabels label)
        {
            Initialize(label);
        }

        private List<IDisplayFilterOperator> ListInternal()
        {
            // A new list on each call, in the order Equals, NotEqualTo, Contains, then the four
            // comparisons.
            return new List<IDisplayFilterOperator>
            {
                displayEquals,
                displayNotEqualTo,
                displayContains,
                displayLessThan,
                displayLessThanOrEqualTo,
                displayGreaterThan,
                displayGreaterThanOrEqualTo,
            };
        }

        public IDisplayFilterOperator GetByOperator(FilterOperators filterOperator)
        {
            // An operator outside the seven, such as BelongsTo, returns null.
            return (ListInternal().Where(r => r.Operator == filterOperator).FirstOrDefault());
        }

        public List<IDisplayFilterOperator> List()
        {
            return (ListInternal());
        }

        /// <summary>
        /// String columns get Equals, NotEqualTo and Contains. Every other type, including DateTime
        /// and Decimal, gets Equals, NotEqualTo and the four comparisons, but never Contains.
        /// </summary>
        public List<IDisplayFilterOperator> List(ColumnDataTypes type)
        {
            var retorno = new List<IDisplayFilterOperator>
                        {
                            displayEquals,
                            displayNotEqualTo,
                        };

            if (type == ColumnDataTypes.String)
            {
                retorno.Add(displayContains);
            }
            else
            {
                retorno.Add(displayLessThan);
                retorno.Add(displayLessThanOrEqualTo);
                retorno.Add(displayGreaterThan);
                retorno.Add(displayGreaterThanOrEqualTo);
            }

            return (retorno);
        }

        /// <summary>
        /// The flag wins over the type: true gives only Equals and NotEqualTo. Otherwise String
        /// gives Contains then Equals, with no NotEqualTo. Any other type gives Equals, NotEqualTo,
        /// GreaterThanOrEqual and LessThanOrEquals, leaving out the strict comparisons.
        /// </summary>
        public List<IDisplayFilterOperator> ListForDelivery(ColumnDataTypes type, bool onlyEquaAndNotEqual = false)
        {
            var list = new List<IDisplayFilterOperator>();

            if (onlyEquaAndNotEqual)
            {
                list.Add(displayEquals);
                list.Add(displayNotEqualTo);
            }
            else if (type == ColumnDataTypes.String)
            {
                list.Add(displayContains);
                list.Add(displayEquals);
            }
            else
            {
                list.Add(displayEquals);
                list.Add(displayNotEqualTo);
                list.Add(displayGreaterThanOrEqualTo);
                list.Add(displayLessThanOrEqualTo);
            }

            return (list);
        }
    }
}
