/*
 * Describes a postal address used by the delivery fee lookups and the geolocation service. Every
 * field is a string, Cep and Numero included, except the two IGeolocation positions.
 */
using CALVONO.Common.Services.AreaEntrega;

namespace CALVONO.Common.Services.Endereco
{
    /// <summary>
    /// Interface para indicar os métodos/propriedades relacionadas a um endereco.
    /// </summary>
    public interface IEndereco
    {
        #region Propriedades
        string Cep { get; set; }

        string Logradouro { get; set; }

        string Numero { get; set; }

        string Bairro { get; set; }

        string Cidade { get; set; }

        string Uf { get; set; }

        string Complemento { get; set; }

        string Referencia { get; set; }

        IGeolocation Geolocation { get; set; }

        IGeolocation GeolocationManual { get; set; }

        #endregion
    }
}
