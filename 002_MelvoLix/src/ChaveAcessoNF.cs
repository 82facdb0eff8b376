using System;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Fiscal;

namespace MelvoLix
{
    public static class ChaveAcessoNF
    {
        /// <summary>
        /// Reads the 44-digit NF-e/NFC-e key by fixed positions: UF 0-1, AAMM 2-5, CNPJ 6-19, model
        /// 20-21, series 22-24, number 25-33, emission form 34, random code 35-42, check digit 43.
        /// </summary>
        private static ChaveAcessoNota DecodificarChaveNFCe(string chave)
        {
            // A non-numeric slice throws FormatException out of here; Parse catches it and returns
            // a key still marked invalid.
            var chaveNota = new ChaveAcessoNota(chave);

            // Valida is set true before any slice is read, so the object is only ever seen by a
            // caller after every conversion succeeds.
            chaveNota.Valida = true;

            chaveNota.CodigoUF = Convert.ToInt16(chave.Substring(0, 2));
            chaveNota.AnoMesEmissao = chave.Substring(2, 4);
            chaveNota.AnoEmissao = chave.Substring(2, 2);
            chaveNota.MesEmissao = chave.Substring(4, 2);
            chaveNota.CnpjEmitente = chave.Substring(6, 14);
            chaveNota.ModeloDocumento = Convert.ToInt16(chave.Substring(20, 2));
            chaveNota.Serie = Convert.ToInt32(chave.Substring(22, 3));
            chaveNota.Numero = Convert.ToInt32(chave.Substring(25, 9));
            chaveNota.FormaEmissao = Convert.ToInt16(chave.Substring(34, 1));
            chaveNota.CodigoNumericoAleatorio = Convert.ToInt32(chave.Substring(35, 8));
            chaveNota.DigitoVerificador = Convert.ToInt16(chave.Substring(43, 1));
            chaveNota.Valida = true;

            return chaveNota;
        }

        /// <summary>
        /// CF-e SAT keys share the first 22 digits but then hold a 9-digit series at 22-30 and a
        /// 6-digit number at 31-36, with no emission form, so that field is fixed at 0.
        /// </summary>
        private static ChaveAcessoNota DecodificarChaveCFeSat(string chave)
        {
            return new ChaveAcessoNota(chave)
            {
                CodigoUF = Convert.ToInt16(chave.Substring(0, 2)),
                AnoMesEmissao = chave.Substring(2, 4),
                AnoEmissao = chave.Substring(2, 2),
                MesEmissao = chave.Substring(4, 2),
                CnpjEmitente = chave.Substring(6, 14),
                ModeloDocumento = Convert.ToInt16(chave.Substring(20, 2)),
                Serie = Convert.ToInt32(chave.Substring(22, 9)),
                Numero = Convert.ToInt32(chave.Substring(31, 6)),
                FormaEmissao = 0,
                CodigoNumericoAleatorio = Convert.ToInt32(chave.Substring(37, 6)),
                DigitoVerificador = Convert.ToInt16(chave.Substring(43, 1)),
                Valida = true
            };
        }

        /// <summary>
        /// Returns a key with Valida false when the length is not 44, when the model is not one of
        /// the four handled, or when decoding throws; the caller must check Valida.
        /// </summary>
        public static ChaveAcessoNota Parse(ILogger logger, string chave, ModelosDocumentoFiscal modeloDocumentoFiscal)
        {
            var chaveNota = new ChaveAcessoNota(chave);

            // A null key throws here, before the try, so null is not turned into an invalid
            // result.
            if (chave.Length != 44) return chaveNota;

            try
            {
                switch (modeloDocumentoFiscal)
                {
                    case ModelosDocumentoFiscal.NFCe:
                    case ModelosDocumentoFiscal.NFe:
                        chaveNota = DecodificarChaveNFCe(chave);
                        break;

                    case ModelosDocumentoFiscal.CFeSat:
                    case ModelosDocumentoFiscal.CFe:
                        chaveNota = DecodificarChaveCFeSat(chave);
                        break;
                }
            }
            catch (Exception e)
            {
                // Decoding errors are only logged; the partly built object is discarded and the
                // invalid one created above is returned.
                logger?.WriteException(e);
            }

            return chaveNota;
        }
    }

    /// <summary>
    /// Decoded parts of an access key; every numeric part is meaningful only when Valida is true.
    /// </summary>
    public class ChaveAcessoNota
    {
        public bool Valida { get; set; }

        /// <summary>
        /// chNFe (TChNFe): NFe 4.00 - Chave de Acesso de NFC-e.
        /// Número da chave de acesso da NFC-e - 44 Caracteres somente número
        /// </summary>
        public string Chave { get; set; }

        /// <summary>
        /// cUF(int): DOM: NFe. Código do Estado do emitente(1-2): - Código dos estados visíveis na tabela do IBGE
        /// </summary>
        public short CodigoUF { get; set; }

        /// <summary>
        /// AAMM(int): DOM: NFe. Ano e mês da emissão da NFeAno e mês da emissão da NFe(3-6):
        /// </summary>
        public string AnoMesEmissao { get; set; }

        public string AnoEmissao { get; set; }

        public string MesEmissao { get; set; }

        /// <summary>
        /// CNPJ(formato Numerico): DOM: NFe. CNPJ do emitente(7-20):
        /// De acordo com a doc o mesmo deve ser preenchido com zeros caso não haja
        /// </summary>
        public string CnpjEmitente { get; set; }

        /// <summary>
        /// mod( int): DOM: NF. Modelo do Documento Fiscal(21-22): 65 - Nota Fiscal ao Consumidor Eletrônica
        /// </summary>
        public short ModeloDocumento { get; set; }

        /// <summary>
        /// serie (int)DOM: NFe. Série do Documento Fiscal(23,24,25 - 23,24,25,26,27,28,29,30,31): - Nesses campos, preencher o spaco com zeros a esquerda
        /// </summary>
        public int Serie { get; set; }

        /// <summary>
        /// nNF (int): DOM: NF. Número do Documento Fiscal (26-34 - 32-37): - Nesses campos, preencher o spaco com zeros a esquerda
        /// </summary>
        public int Numero { get; set; }

        /// <summary>
        /// tpEmis (int): DOM: NFe. Forma de emissão da NFeForma de emissão da NFe(35): 
        /// </summary>
        public short FormaEmissao { get; set; }

        /// <summary>
        /// cNF (int) DOM : NFE.. Código Numérico que compõe a Chave de Acesso(36-43 - 38-43): 
        /// - Nesses campos, preencher o spaco com zeros a esquerda
        /// </summary>
        public int CodigoNumericoAleatorio { get; set; }

        public short DigitoVerificador { get; set; }

        /// <summary>
        /// Starts invalid so that any key that is never decoded is reported as such.
        /// </summary>
        public ChaveAcessoNota(string chave)
        {
            Chave = chave;
            Valida = false;
        }
    }
}
