/*
 * Catalog models. OptionModel uses Guid for its own Id and ProductId but a string ParentOptionId,
 * and carries integer Fractions and a list of ContextModifierModel. ShiftModel is a time window
 * with one flag per weekday; its StartTime and EndTime are plain strings, so no time format is
 * enforced by the type.
 */
using System;
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models.Catalogo
{
    public class OptionModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public int Index { get; set; }
        public PriceModel Price { get; set; }
        public string ParentOptionId { get; set; }
        public Guid ProductId { get; set; }
        public List<int> Fractions { get; set; }
        public string ExternalCode { get; set; }
        public string Description { get; set; }
        public string ImagePath { get; set; }
        public int Sequence { get; set; }
        public List<ContextModifierModel> ContextModifiers { get; set; }
    }

    public class ShiftModel
    {
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }
    }
}
