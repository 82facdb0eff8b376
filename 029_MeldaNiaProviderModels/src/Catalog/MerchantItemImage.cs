/*
 * Metadata for a stored item image: file name, type, path and host address. Unlike the other
 * catalog types, its ids are Guids. CreatedAt has no initialiser, so it stays DateTime.MinValue
 * until set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace MeldaNia.Provider.Models.Catalog
{
    public class MerchantItemImage
    {
        public MerchantItemImage()
        {
        }

        public Guid Id { get; set; }

        public Guid ItemId { get; set; }

        public string Description { get; set; }

        public string FileName { get; set; }

        public string FileType { get; set; }

        public string FilePath { get; set; }

        public string HostAddress { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }
    }
}
