/*
 * Holds an address in the shape of the shared IEndereco interface and builds it from an ENDERECO
 * database row. ConvertFromDb copies the text fields, the code and the delivery-fee code, and it
 * creates a Geolocation only when both latitude and longitude are present. The conversion never
 * fills GeolocationManual, so it stays null for addresses read this way.
 */
using Consumer.Services.TaxaEntrega.Models;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Contato
{
    public class Endereco : CALVONO.Common.Services.Endereco.IEndereco
    {
        /// <summary>
        /// Null when the address has no fee area; SelecionarEndereco also nulls it when the
        /// referenced fee is deleted.
        /// </summary>
        public System.Nullable<int> CodigoTaxaEntrega { get; set; }

        public CALVONO.Common.Services.AreaEntrega.IGeolocation Geolocation { get; set; }

        public CALVONO.Common.Services.AreaEntrega.IGeolocation GeolocationManual { get; set; }

        public int Codigo { get; set; }
        public string Cep { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Complemento { get; set; }
        public string Referencia { get; set; }

        public static Endereco ConvertFromDb(ENDERECO enderecoDb)
        {
            Geolocation geoLacalizacao = null;

            // A row with only one coordinate set gets no geolocation at all, not a half-filled
            // point. For example, LAT set with LON null leaves Geolocation null.
            if (enderecoDb.LAT != null && enderecoDb.LON != null)
                geoLacalizacao = new Geolocation()
                {
                    Latitude = enderecoDb.LAT.Value,
                    Longitude = enderecoDb.LON.Value
                };

            return new Endereco()
            {
                Bairro = enderecoDb.BAIRRO,
                Cep = enderecoDb.CEP,
                Cidade = enderecoDb.CIDADE,
                Codigo = enderecoDb.CODIGO,
                Complemento = enderecoDb.COMPLEMENTO,
                Logradouro = enderecoDb.LOGRADOURO,
                Numero = enderecoDb.NUMERO,
                Referencia = enderecoDb.REFERENCIA,
                Uf = enderecoDb.UF,
                Geolocation = geoLacalizacao,
                CodigoTaxaEntrega = enderecoDb.CODIGOTAXAENTREGA
            };
        }
    }
}
