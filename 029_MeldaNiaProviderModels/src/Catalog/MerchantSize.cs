/*
 * A size a merchant offers, with a short acronym and an optional part limit. Its size type is
 * given both as SizeTypeId and as the SizeType object, which starts null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace MeldaNia.Provider.Models.Catalog
{
    public class MerchantSize
    {
        public DateTime CreatedAt { get; set; } = DateTime.Now;

        public MerchantSize()
        {
        }

        public string Id { get; set; }

        public int ExternalId { get; set; }

        public string MerchantId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Acronyms over three characters fail DataAnnotations validation.
        /// </summary>
        [StringLength(3)]
        public string Acronym { get; set; }

        public string SizeTypeId { get; set; }

        public int? MaxQtyParts { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public MerchantSizeType SizeType { get; set; }
    }
}
