/*
 * A Response that adds only a non-nullable CreatedAt timestamp.
 */
using System;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog
{
    public class PublishItemImageResponse : Response
    {
        public DateTime CreatedAt { get; set; }
    }
}
