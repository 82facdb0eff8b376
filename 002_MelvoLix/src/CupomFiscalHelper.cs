/*
 * Static mappings between numeric status codes, situation text and the SituacoesNFCe enum.
 * VerificarAutorizacao turns a numeric code into an enum value, depending on the document model.
 * VerificarSituacao turns upper-case text into a nullable enum value. RetornarSituacaoNF turns a
 * code string into that same text, so its output can be passed straight to VerificarSituacao. The
 * three methods share no state.
 */
using System;
using System.Linq;
using CALVONO.Common;
using CALVONO.Common.Fiscal;

namespace MelvoLix
{
    public class CupomFiscalHelper
    {
        public static SituacoesNFCe VerificarAutorizacao(short codigoStatus, string mensagemStatus, ModelosDocumentoFiscal modeloDocumentoFiscal)
        {
            // Starts at the enum's zero value, which is what gets returned for any code or
            // document model not matched below.
            SituacoesNFCe situacao = 0;

            switch (modeloDocumentoFiscal)
            {
                case ModelosDocumentoFiscal.NFCe:
                case ModelosDocumentoFiscal.NFe:
                    if (codigoStatus == 100 || codigoStatus == 150)
                    {
                        situacao = SituacoesNFCe.Autorizada;
                    }
                    else if (codigoStatus == 101)
                    {
                        situacao = SituacoesNFCe.Cancelada;
                    }
                    else if (codigoStatus == 135)
                    {
                        situacao = SituacoesNFCe.Cancelada;
                    }
                    else if (codigoStatus == 301 || codigoStatus == 302 || codigoStatus == 303)
                    {
                        situacao = SituacoesNFCe.Denegada;
                    }
                    else if (codigoStatus == 999 && mensagemStatus == "Registrada como Contingencia Offline")
                    {
                        situacao = SituacoesNFCe.Contingencia;
                    }
                    else if (codigoStatus == 8888)
                    {
                        situacao = SituacoesNFCe.Indefinida;
                    }

                    break;

                case ModelosDocumentoFiscal.CFeSat:
                case ModelosDocumentoFiscal.CFe:
                    // For the CFe models only 6000 is recognised, as authorized. Every other code
                    // returns zero.
                    if (codigoStatus == 6000)
                    {
                        situacao = SituacoesNFCe.Autorizada;
                    }

                    break;
            }

            return situacao;
        }

        public static SituacoesNFCe? VerificarSituacao(string situacao)
        {
            // Null, rather than a default member, signals text that matches no case. A null
            // argument also returns null.
            SituacoesNFCe? sit = null;

            switch (situacao)
            {
                case "AUTORIZADA":
                    sit = SituacoesNFCe.Autorizada;
                    break;

                case "CANCELADA":
                    sit = SituacoesNFCe.Cancelada;
                    break;

                case "DENEGADA":
                    sit = SituacoesNFCe.Denegada;
                    break;
                // A rejected document maps to NaoEnviada, and INUTILIZADA shares Denegada with
                // DENEGADA.
                case "REJEITADA":
                    sit = SituacoesNFCe.NaoEnviada;
                    break;

                case "INUTILIZADA":
                    sit = SituacoesNFCe.Denegada;
                    break;
                    
            }

            return sit;
        }

        public static string RetornarSituacaoNF(string situacao, string motivo)
        {
            string retorno = null;

            switch (situacao)
            {
                case "100":
                case "150":
                    retorno = "AUTORIZADA";
                    break;

                case "101":
                case "151":
                case "135":
                case "218":
                    retorno = "CANCELADA";
                    break;

                case "102":
                case "110":
                case "205":
                case "301":
                case "302":
                case "303":
                    retorno = "DENEGADA";
                    break;
            }

            // This runs after the switch, so code 217 or a motivo containing "rejeição" overrides
            // any earlier result. For example, ("100", "Rejeição: x") returns REJEITADA. motivo
            // must not be null, because ToLower is called on it.
            if (Helper.ToInt16(situacao) == 217 || motivo.ToLower().Contains("rejeição"))
            {
                retorno = "REJEITADA";
            }

            return retorno;
        }
    }
}
