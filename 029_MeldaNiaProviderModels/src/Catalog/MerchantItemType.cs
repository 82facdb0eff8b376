/*
 * Names a kind of item by an int Id. CreatedAt defaults to the local time at construction, while
 * UpdatedAt and DeletedAt stay null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace MeldaNia.Provider.Models.Catalog
{
    public class MerchantItemType
    {
        public DateTime CreatedAt { get; set; } = DateTime.Now;

        public MerchantItemType()
        {
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }
    }
}
