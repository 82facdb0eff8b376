/*
 * Read-side models of an option group and the options inside it. Each option carries its own
 * PriceModel, ExternalCode, description and image path. The catalog's OptionModel uses Guid for Id
 * and ProductId, while these keep plain strings.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models.Catalogo.Item
{
    /// <summary>
    /// Option group as read with an item, ids kept as the API gives them.
    /// </summary>
    public class GetOptionGroupModel
    {
        public string Id { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string ExternalCode { get; set; }
        public int Sequence { get; set; }
        public int Index { get; set; }
        public string OptionGroupType { get; set; }
        public List<GetOptionModel> Options { get; set; }
    }

    /// <summary>
    /// One option of a GetOptionGroupModel. It has no Fractions, ContextModifiers or
    /// ParentOptionId, unlike the catalog's OptionModel.
    /// </summary>
    public class GetOptionModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ProductId { get; set; }
        public string Status { get; set; }
        public int Sequence { get; set; }
        public int Index { get; set; }
        public PriceModel Price { get; set; }
        public string ExternalCode { get; set; }
        public string Description { get; set; }
        public string ImagePath { get; set; }
    }
}
