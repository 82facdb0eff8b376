/*
 * Maps contact entities to customer models and back, and works out which kind of recipient
 * document a contact holds. The read side calls SelecionarTipoDocumento to classify the document.
 * The write side stores the chosen type code, or null when the type is unknown.
 */
using Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;
using Consumer.CommonObjects;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using EntITY = CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Pedidos.Mappers
{
    public static class MapperCliente
    {
        /// <summary>
        /// Returns Internacional whenever the stored type code says so, without looking at the
        /// document. Otherwise it keeps only the digits of CNPJOUCPF and decides by their count: 11
        /// gives CPF, 14 gives CNPJ, and any other count, or no digits, gives Desconhecido. For
        /// example, "11.222.333/0001-44" reduces to 14 digits and is classified as CNPJ.
        /// </summary>
        public static TiposDocumentoDestinatario SelecionarTipoDocumento(CONTATOS source)
        {
            TiposDocumentoDestinatario tipoDocumentoSelecionado = TiposDocumentoDestinatario.Desconhecido;

            if (source.CODIGOTIPODOCUMENTODESTINATARIO == (short)TiposDocumentoDestinatario.Internacional)
            {
                tipoDocumentoSelecionado = TiposDocumentoDestinatario.Internacional;
                return tipoDocumentoSelecionado;
            }

            string documento = Helper.SelecionarDigitosNumericos(source.CNPJOUCPF);

            int tamanhoDocumento = 0;
            if (string.IsNullOrEmpty(documento))
            {
                return tipoDocumentoSelecionado;
            }

            tamanhoDocumento = documento.Length;

            switch (tamanhoDocumento)
            {
                case 11:
                    {
                        tipoDocumentoSelecionado = TiposDocumentoDestinatario.CPF;
                        break;
                    }
                case 14:
                    {
                        tipoDocumentoSelecionado = TiposDocumentoDestinatario.CNPJ;
                        break;
                    }
            }

            return tipoDocumentoSelecionado;
        }

        /// <summary>
        /// The phone and document columns are renamed explicitly, and the document type is computed
        /// rather than copied.
        /// </summary>
        public static ClienteModel Map(this EntITY.CONTATOS source)
        {
            var dto = source.MapObject<ClienteModel>();
            dto.Telefone = source.FONEPRINCIPAL;
            dto.TelefoneCelular = source.FONECELULAR;
            dto.TelefoneRecado = source.FONERECADOS;
            dto.Documento = source.CNPJOUCPF;
            dto.TipoDocumento = SelecionarTipoDocumento(source);

            return dto;
        }

        public static ClienteTelefoneModel MapTelefone(this EntITY.CONTATOS source)
        {
            return source.MapObject<ClienteTelefoneModel>();
        }

        /// <summary>
        /// Same as Map, plus the sales-limit block, which is true only for the Sim option.
        /// </summary>
        public static ClienteDto MapDto(this EntITY.CONTATOS source)
        {
            var dto = source.MapObject<ClienteDto>();
            dto.Telefone = source.FONEPRINCIPAL;
            dto.TelefoneCelular = source.FONECELULAR;
            dto.TelefoneRecado = source.FONERECADOS;
            dto.Documento = source.CNPJOUCPF;
            dto.TipoDocumento = SelecionarTipoDocumento(source);
            dto.BloquearVendaLimite = source.BLOQUEARVENDAAPOSLIMITE == OpcoesSN.Sim;

            return dto;
        }

        public static void Map(this ClienteDto source, CONTATOS dest)
        {
            source.CopyPropertiesTo(dest);
            dest.FONEPRINCIPAL = source.Telefone;
            dest.FONECELULAR = source.TelefoneCelular;
            dest.FONERECADOS = source.TelefoneRecado;
            dest.CNPJOUCPF = source.Documento;

            // The code is cleared first so that an unknown type stores null instead of keeping the
            // previous value; any known type is stored as its numeric enum value.
            dest.CODIGOTIPODOCUMENTODESTINATARIO = null;

            if (source.TipoDocumento != TiposDocumentoDestinatario.Desconhecido)
            {
                dest.CODIGOTIPODOCUMENTODESTINATARIO = (short)source.TipoDocumento;
            }

            dest.BLOQUEARVENDAAPOSLIMITE = source.BloquearVendaLimite ? OpcoesSN.Sim : OpcoesSN.Nao;
        }
    }
}
