/*
 * Store reference with id, name and type, all as text.
 */
using System;

namespace DeliveryIntegration.Domain.Models
{
    public class LojaModel
    {
        public String Id { get; set; }
        public String Nome { get; set; }
        public String Tipo { get; set; }
    }
}
