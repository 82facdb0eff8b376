/*
 * Groups sizes for one merchant, with a string Id, an int ExternalId and a name. CreatedAt
 * defaults to the local time at construction, and the other timestamps stay null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace MeldaNia.Provider.Models.Catalog
{
    public class MerchantSizeType
    {
        public DateTime CreatedAt { get; set; } = DateTime.Now;

        public MerchantSizeType()
        {
        }

        public string Id { get; set; }

        public int ExternalId { get; set; }

        public string MerchantId { get; set; }

        public string Name { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }
    }
}
