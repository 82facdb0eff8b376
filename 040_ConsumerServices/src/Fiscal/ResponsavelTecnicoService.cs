/*
 * Supplies fixed technical-responsible and company identification data for fiscal notes and
 * support requests, without reading any database or configuration. Two static builders return
 * different fixed ResponsavelTecnico values, and only the TS one sets idCSRT.
 * ObterIdentificacaoEmpresa reuses the first builder, formats its CNPJ and phone, and adds the
 * fixed company fields.
 */
using CALVONO.Common;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// When built by the service below, the values are digit-only strings; idCSRT stays null unless
    /// it is set explicitly.
    /// </summary>
    public class ResponsavelTecnico
    {
        public string Cnpj { get; set; }
        public string NomeContato { get; set; }
        public string Email { get; set; }
        public string Fone { get; set; }
        public string idCSRT { get; set; }
    }

    /// <summary>
    /// Inherits the contact fields, so the support identification carries the same CNPJ, contact,
    /// email and phone, plus the company name and address.
    /// </summary>
    public class IdentificacaoEmpresa : ResponsavelTecnico
    {
        public string RazaoSocial { get; set; }
        public string Endereco { get; set; }
        public string NomeComercial { get; set; }
    }

    public class ResponsavelTecnicoService
    {
        /// <summary>
        /// Retorna o resp técnico para nota (NF)
        /// </summary>
        /// <returns></returns>
        public static ResponsavelTecnico ObterResponsavelTecnico()
        {
            var responsavelTecnico = new ResponsavelTecnico
            {
                Cnpj = "11111111000111"
                , NomeContato = "Contato Exemplo"
                , Email = "contato@empresa.example"
                , Fone = "1100000000"
            };
            return responsavelTecnico;
        }

        /// <summary>
        /// Retorna o resp técnico para nota (NFe)
        /// </summary>
        /// <returns></returns>
        public static ResponsavelTecnico ObterResponsavelTecnicoTS()
        {
            var responsavelTecnico = new ResponsavelTecnico
            {
                Cnpj = "22222222000122"
                , NomeContato = "Contato Exemplo"
                , Email = "contato@empresa.example"
                , Fone = "1100000000"
                , idCSRT = "03"
            };
            return responsavelTecnico;
        }

        /// <summary>
        /// Retorna o CNPJ, nome e email do contato (Programa consumer) abrir um chamado de suporte
        /// </summary>
        /// <returns></returns>
        public static IdentificacaoEmpresa ObterIdentificacaoEmpresa()
        {
            // Built from ObterResponsavelTecnico, not the TS variant, so idCSRT is left null and
            // the CNPJ is the NF responsible's.
            var dadosRespTecnico = ObterResponsavelTecnico();
            // Only this method formats the values; the two builders return raw digits, so their
            // callers get an unformatted CNPJ and phone.
            var cnpj = CALVONO.Common.Helper.FormatarCNPJ(dadosRespTecnico.Cnpj);
            var fone = CALVONO.Common.Helper.FormatarTelefone(dadosRespTecnico.Fone);

            var identificacao = new IdentificacaoEmpresa()
            {
                Cnpj = cnpj
                ,NomeContato = dadosRespTecnico.NomeContato
                ,Email = dadosRespTecnico.Email
                ,Fone = fone
                ,RazaoSocial = "Empresa Exemplo"
                ,Endereco = "Rua Exemplo, 100, Centro, CEP 00000-000, Cidade Exemplo – UF"
                ,NomeComercial = "Programa Consumer"
            };

            return identificacao;
        }

    }
}
