/*
 * Publish images result that adds a CreatedAt time to Response.
 */
using System;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants;

public class PublishMerchantImagesResponse : Response
{
    public DateTime CreatedAt { get; set; }
}
