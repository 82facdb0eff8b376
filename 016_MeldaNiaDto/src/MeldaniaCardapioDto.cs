/*
 * Describes a published menu: owner code, name, URL, display flags, messaging number, opening
 * hours as one string, cover URL, logo bytes, publication and audit dates, and its items. The two
 * constructors let it be built empty or from the nine core display fields.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de MeldaniaCardapio </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MeldaniaCardapioDto
    {
        #region Código Classe

        public MeldaniaCardapioDto()
        {
        }

        /// <summary>
        /// Sets only the nine given fields; Codigo, Logo, the dates and the item collection keep
        /// their defaults, so DataInsert reads DateTime.MinValue and the collection is null. The
        /// mostrarValor argument lands in MostrarValorProduto.
        /// </summary>
        public MeldaniaCardapioDto(int codigoCliente, string nome, string url, bool mostrarEndereco, bool mostrarValor, string capaUrl, bool habilitarWhatsApp, string numeroWhatsApp, string horarioFuncionamento)
        {
            CodigoCliente = codigoCliente;
            Nome = nome;
            Url = url;
            MostrarEndereco = mostrarEndereco;
            MostrarValorProduto = mostrarValor;
            CapaUrl = capaUrl;
            HabilitarWhatsApp = habilitarWhatsApp;
            NumeroWhatsApp = numeroWhatsApp;
            HorarioFuncionamento = horarioFuncionamento;
        }

        public int Codigo { get; set; }
        public int CodigoCliente { get; set; }
        public string Nome { get; set; }
        public string Url { get; set; }
        public bool MostrarEndereco { get; set; }
        public bool MostrarValorProduto { get; set; }
        public bool HabilitarWhatsApp { get; set; }
        public string NumeroWhatsApp { get; set; }
        public string HorarioFuncionamento { get; set; }
        public string CapaUrl { get; set; }
        public byte[] Logo { get; set; }
        public DateTime? DataUltimaPublicacao { get; set; }
        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        public DateTime? DataDelete { get; set; }

        public ICollection<MeldaniaCardapioItemDto> MeldaniaCardapioItemDto { get; set; }

        #endregion Código Classe
    }
}
