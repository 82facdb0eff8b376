/*
 * Builds the issuer and recipient data for NF-e and NFC-e fiscal notes from the configuration and
 * order tables, and supplies the fixed option lists that configuration screens bind to.
 * Inicializar loads the first CONFIG and CONFIGNFCE rows into fields. RetornarModelosNota and the
 * recipient methods read the configNfce field, so it stays null until Inicializar has run. The
 * recipient methods load an order with its delivery and contact, decide where the address comes
 * from, clean and cut each text to the fiscal field width, and fill placeholders such as "N/D" and
 * "S/N". The NFC-e and intermediary methods return failures inside SingleResponse objects, while
 * SelecionarDadosEmitente and SelecionarDadosDestinatarioNFe let exceptions reach the caller.
 */
using Consumer.ServiceAbstractions;
using Consumer.CommonObjects.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using MelvoLix.Commom;

using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Xml.Serialization;
using CALVONO.Common.Fiscal;
using MelvoLix.Commom.NFeNFCe;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;
using Consumer.Services.Pedido;

using Consumer.Services.Config;
using static CALVONO.Common.ParametrosEnum;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Fiscal.Info.Modelos;
using CALVONO.Consumer.Data.Entities;
using System.Windows;

using Consumer.Services.Cliente;
using static CALVONO.Consumer.Data.Entities.CONFIG;
using CALVONO.Consumer.Data.Context;
using System.Data.Entity;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Service over the consumer database context. It shares Db and Logger with ServiceContext and
    /// keeps a snapshot of the fiscal configuration for the recipient and note-model methods.
    /// </summary>
    public class NFService : ServiceContext
    {
        #region ATRIBUTOS

        /// <summary>
        /// First CONFIG row at initialization, or null if the table is empty. The shown methods
        /// read CONFIG again through locals that hide this field.
        /// </summary>
        private CONFIG config;
        /// <summary>
        /// First CONFIGNFCE row at initialization. Note models, environment checks (AMBIENTE,
        /// AMBIENTENFE) and the issuer tax regime all come from this snapshot, so configuration
        /// changes made later are not seen until Inicializar runs again.
        /// </summary>
        private CONFIGNFCE configNfce;
        private DbService dbService;

        #endregion ATRIBUTOS

        public NFService(ILogger logger, string connectionString) : base(logger, connectionString) { }
        public NFService(ILogger logger, ConsumerContext context) : base(logger, context) { }

        /// <summary>
        /// Creates the DbService on the same logger and context and caches the configuration rows.
        /// FirstOrDefault leaves a field null when its table has no rows, and the later accesses to
        /// configNfce then throw.
        /// </summary>
        public override void Inicializar()
        {
            dbService = new DbService(Logger, Db);
            config = Db.CONFIG.FirstOrDefault();
            configNfce = Db.CONFIGNFCE.FirstOrDefault();
        }

        /// <summary>
        /// Lists only the note models that CONFIGNFCE enables, NF-e first and then NFC-e. With both
        /// flags off the list is empty; with both on it has two entries, each keyed by the model's
        /// short code and labelled with its description plus a hint.
        /// </summary>
        public List<KeyValuePair<short, string>> RetornarModelosNota()
        {
            List<KeyValuePair<short, string>> modelos = new();

            if (configNfce.UTILIZANFE == (short)SimNao.Sim)
            {
                KeyValuePair<short, string> modelo;

                modelo = new((short)ModelosDocumentoFiscal.NFe, $"{ModelosDocumentoFiscal.NFe.GetDescription()} (Nota Grande)");
                modelos.Add(modelo);
            }

            if (configNfce.UTILIZANFCE == (short)SimNao.Sim)
            {
                KeyValuePair<short, string> modelo;

                modelo = new((short)ModelosDocumentoFiscal.NFCe, $"{ModelosDocumentoFiscal.NFCe.GetDescription()} (Cupom)");
                modelos.Add(modelo);
            }

            return modelos;
        }

        /// <summary>
        /// Returns a deferred query ordered by CODIGO. It runs only when the caller enumerates it,
        /// so the context must still be alive at that point.
        /// </summary>
        public IQueryable<TIPODOCUMENTODESTINATARIO> RetornarTiposDocumentoDestinatario() => Db.TIPODOCUMENTODESTINATARIO.OrderBy(r => r.CODIGO);

        /// <summary>
        /// Materializes only the tax regimes whose CODIGO is 1, 3 or 4. Every other row in
        /// REGIMETRIBUTARIO is left out of the choices.
        /// </summary>
        public List<REGIMETRIBUTARIO> ListarRegimesTributarios() => Db.REGIMETRIBUTARIO.Where(r => r.CODIGO == 1
                                                                                                || r.CODIGO == 3
                                                                                                || r.CODIGO == 4).ToList();

        /// <summary>
        /// Always contains Homologacao and Producao. Desenvolvimento is added as a third entry only
        /// when incluirDesenvolvimento is true.
        /// </summary>
        public Dictionary<short, string> ListarTiposAmbiente(bool incluirDesenvolvimento)
        {
            Dictionary<short, string> tiposAmbiente = new()
            {
                { (short)TiposAmbiente.Homologacao, TiposAmbiente.Homologacao.GetDescription() },
                { (short)TiposAmbiente.Producao, TiposAmbiente.Producao.GetDescription() },
            };

            if (incluirDesenvolvimento)
            {
                tiposAmbiente.Add((short)TiposAmbiente.Desenvolvimento, TiposAmbiente.Desenvolvimento.GetDescription());
            }

            return tiposAmbiente;
        }

        /// <summary>
        /// The first option has an empty key and means no ICMS-deson calculation applies. The other
        /// keys are the calculation-base constants that get stored.
        /// </summary>
        public List<KeyValuePair<string, string>> ListarFormaCalculoIcmsDeson() => new List<KeyValuePair<string, string>>
        {
            new ("", "Não se aplica"),
            new (ConstantesICMSDeson.BaseSimples, "Base Simples"),
            new (ConstantesICMSDeson.BasePorDentro, "Base por Dentro"),
        };

        public List<VERSAOSAT> ListarVersoesSat() => Db.VERSAOSAT.ToList();

        /// <summary>
        /// Maps each NFC-e print layout constant to the label shown to the user; the four entries
        /// are listed in this order.
        /// </summary>
        public List<KeyValuePair<string, string>> ListarModelosImpressaoNFCe() => new List<KeyValuePair<string, string>>
        {
            new (ModeloImpressaoNFCe.Retrato, "PADRAO"),
            new (ModeloImpressaoNFCe.RetratoTexto, "PADRAO TEXTO"),
            new (ModeloImpressaoNFCe.Retrato58mm, "PADRAO 58mm"),
            new (ModeloImpressaoNFCe.RetratoA4, "PADRAO A4"),
        };

        /// <summary>
        /// Key and display text are the same constant, so the value that gets stored is exactly
        /// what the user sees.
        /// </summary>
        public List<KeyValuePair<string, string>> ListarRecursosHttpLibsNF() => new List<KeyValuePair<string, string>>
        {
            new (RecursosHttpLibsNF.WininetSBB, RecursosHttpLibsNF.WininetSBB),
            new (RecursosHttpLibsNF.Wininet, RecursosHttpLibsNF.Wininet),
            new (RecursosHttpLibsNF.SBB, RecursosHttpLibsNF.SBB),
        };

        /// <summary>
        /// Reads CONFIG and CONFIGNFCE fresh with First(), which throws when a table is empty,
        /// rather than using the cached fields. There is no try/catch here, so such errors reach
        /// the caller.
        /// </summary>
        public SingleResponse<NFeBlocoCEmitente> SelecionarDadosEmitente()
        {
            CONFIG config = Db.CONFIG.First();
            CONFIGNFCE configNfce = Db.CONFIGNFCE.First();

            // Text fields are cleaned of special characters, cut to 60, then trimmed, so spaces
            // inside the cut are dropped. Document and phone fields keep digits only and are cut
            // to 14; for example, "12.345.678/0001-90" becomes "12345678000190". The CEP is
            // trimmed, stripped to digits, and cut to 8.
            NFeBlocoCEmitente emitente = new NFeBlocoCEmitente()
            {
                CNPJ_C02 = config.CNPJ.SelecionarDigitosNumericos().LadoEsquerdo(14).Trim(),
                xNome_C03 = config.RAZAOSOCIAL.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim(),
                xFant_C04 = config.NOMEESTABELECIMENTO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim(),
                xLgr_C06 = config.ENDERECO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim(),
                nro_C07 = config.NUMERO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim(),
                xCpl_C08 = config.COMPLEMENTO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim(),
                xBairro_C09 = config.BAIRRO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim(),
                cMun_C10 = config.CODIGOMUNICIPIO.ToInt32(),
                xMun_C11 = config.CIDADE.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim(),
                UF_C12 = config.UF.LadoEsquerdo(2).Trim(),
                CEP_C13 = config.CEP.Trim().SelecionarDigitosNumericos().Trim().LadoEsquerdo(8),
                cPais_C14 = ConstantesFiscal.CodigoPais,
                xPais_C15 = ConstantesFiscal.NomePais,
                fone_C16 = config.TELEFONE.SelecionarDigitosNumericos().LadoEsquerdo(14).Trim(),
                IE_C17 = config.IE.SelecionarDigitosNumericos().LadoEsquerdo(14).Trim(),
                CRT_C21 = (RegimesTributarios)configNfce.REGIMETRIBUTARIO,
            };

            return new SingleResponse<NFeBlocoCEmitente>(emitente);
        }

        /// <summary>
        /// Builds the NFC-e recipient from the order's document, name and address. A missing name
        /// or address does not count as an error: the method returns a response built with true and
        /// a reason text, and still carries the partly filled recipient in Model. Errors that are
        /// thrown are logged and turned into error responses. entregaDomicilio only switches the
        /// presence indicator.
        /// </summary>
        public SingleResponse<DadosDestinatarioResp> SelecionarDadosDestinatarioNFCe(int codPedido, bool entregaDomicilio = false)
        {
            SingleResponse<DadosDestinatarioResp> response = null;

            DadosDestinatarioResp respNfce;
            NFeInfoDestinatario destinatario = null;
            ENDERECO enderecoCliente = null;
            LocaisDadosDestinatarioNota localEntrega = LocaisDadosDestinatarioNota.Nenhum;

            try
            {
                string strMotivoNfceProcessarOffline;

                CONFIG config = Db.CONFIG.First();

                // Loads the delivery and contact navigations eagerly, since both decide the
                // address source. If no order matches, the first dereference of pedido throws, and
                // the general catch returns the generic error.
                PEDIDOS pedido = Db.PEDIDOS
                   .Include(nameof(PEDIDOS.DELIVERY))
                   .Include(nameof(PEDIDOS.CONTATOS))
                   .FirstOrDefault(r => r.CODIGO == codPedido);

                Db.RefreshEntity(pedido);

                // A home-delivered sale is marked OperadoDomicilio and anything else is
                // Presencial. The indicator is set before validation, so even a rejected document
                // response carries it.
                respNfce = new DadosDestinatarioResp
                {
                    Indicador = entregaDomicilio ? IndicadoresPresenca.OperadoDomicilio : IndicadoresPresenca.Presencial
                };

                // NFC-e recipients always start as non-contributors for ICMS, whatever the
                // customer's registration says.
                destinatario = new NFeInfoDestinatario()
                {
                    CodContato = pedido.CODIGOCONTATOCLIENTE,
                    E16a_indIEDest = (short)IndicadoresIEDestinatario.NaoContribuinte,
                };

                // Requires the document number to pass EhValido with at least 2 as its minimum and
                // the document type to be set. Otherwise the response holds only the indicator,
                // with no Destinatario.
                if (!pedido.NUMERODOCUMENTODESTINATARIO.EhValido(quantidadeMinima: 2) || !pedido.TIPODOCUMENTODESTINATARIO.HasValue)
                {
                    response = new SingleResponse<DadosDestinatarioResp>(true, "Número ou tipo de documento do destinatário inválido!") { Model = respNfce };
                }
                else
                {
                    // CNPJ and CPF keep digits only. A foreign ID is stored as typed. A type
                    // outside these three cases sets no document field but continues.
                    switch ((TiposDocumentoDestinatario)pedido.TIPODOCUMENTODESTINATARIO.Value)
                    {
                        case TiposDocumentoDestinatario.Cnpj:
                            destinatario.E02_CNPJ = pedido.NUMERODOCUMENTODESTINATARIO.SelecionarDigitosNumericos();
                            break;

                        case TiposDocumentoDestinatario.Cpf:
                            destinatario.E03_CPF = pedido.NUMERODOCUMENTODESTINATARIO.SelecionarDigitosNumericos();
                            break;

                        case TiposDocumentoDestinatario.Estrangeiro:
                            destinatario.E03a_idEstrangeiro = pedido.NUMERODOCUMENTODESTINATARIO;
                            break;
                    }

                    // The delivery address is used only when the order has a delivery with a
                    // contact and its delivery type is Delivery. Otherwise the customer contact is
                    // used if there is one, and with neither, localEntrega stays Nenhum.
                    if (pedido.DELIVERY != null && pedido.DELIVERY.CODIGOCONTATO != null && pedido.DELIVERY.CODIGOTIPOENTREGA == (short)TiposEntregaPedido.Delivery)
                    {
                        localEntrega = LocaisDadosDestinatarioNota.Delivery;
                    }
                    else if (pedido.CONTATOS != null)
                    {
                        localEntrega = LocaisDadosDestinatarioNota.Cliente;
                    }

                    // Only production uses the real name. Outside production the name is the fixed
                    // homologation constant, so the name check below can never reject there.
                    if (configNfce.AMBIENTE == (short)TiposAmbiente.Producao)
                    {
                        if (localEntrega == LocaisDadosDestinatarioNota.Delivery)
                        {
                            destinatario.E04_xNome = (pedido.DELIVERY.NOME ?? string.Empty).TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                        }
                        else if (localEntrega == LocaisDadosDestinatarioNota.Cliente)
                        {
                            destinatario.E04_xNome = (pedido.CONTATOS.NOME ?? string.Empty).TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                        }

                        // A one-letter name becomes null and leads to the "name not defined"
                        // reason below. A null name stays null, because the lifted comparison of
                        // null with 2 is false. For example, a contact named "A" is treated as
                        // missing.
                        if (destinatario.E04_xNome?.Length < 2)
                        {
                            destinatario.E04_xNome = null;
                        }
                    }
                    else
                    {
                        destinatario.E04_xNome = ConstantesNF.NFeAmbienteHomologacao;
                    }

                    // The first failing check in this chain sets the reason, so at most one
                    // message is returned. Name problems take priority over address problems.
                    strMotivoNfceProcessarOffline = null;

                    if (destinatario.E04_xNome == null)
                    {
                        strMotivoNfceProcessarOffline = "Nome do destinatário não definido.";
                    }
                    else if (localEntrega == LocaisDadosDestinatarioNota.Nenhum)
                    {
                        strMotivoNfceProcessarOffline = "Sem identificação de endereço.";
                    }
                    else if (localEntrega == LocaisDadosDestinatarioNota.Delivery)
                    {
                        if (string.IsNullOrEmpty(pedido.DELIVERY.ENDERECO))
                        {
                            strMotivoNfceProcessarOffline = "Sem identificação de endereço.";
                        }
                    }
                    else if (localEntrega == LocaisDadosDestinatarioNota.Cliente)
                    {
                        enderecoCliente = pedido.CONTATOS.ENDERECOS.Where(r => r.PRINCIPAL).FirstOrDefault();

                        // Needs a principal address with a street. It also needs a municipality
                        // code either on that address or in CONFIG. A nullable int with no value
                        // gives an empty string from ToString, so the check fails only when both
                        // codes are null.
                        if (enderecoCliente == null || string.IsNullOrEmpty(enderecoCliente.LOGRADOURO) || !(enderecoCliente.CODIGOMUNICIPIO.ToString().IsNotNullOrEmpty() || config.CODIGOMUNICIPIO.ToString().IsNotNullOrEmpty()))
                        {
                            strMotivoNfceProcessarOffline = "Sem identificação de endereço.";
                        }
                    }

                    // Returns early with the document and name already set, so the caller gets the
                    // reason together with what could be filled.
                    if (strMotivoNfceProcessarOffline != null)
                    {
                        respNfce.Destinatario = destinatario;
                        response = new SingleResponse<DadosDestinatarioResp>(true, strMotivoNfceProcessarOffline) { Model = respNfce };
                        return response;
                    }

                    // Delivery addresses take the municipality code from CONFIG (0 if it is null),
                    // because the delivery row supplies no code here.
                    if (localEntrega == LocaisDadosDestinatarioNota.Delivery)
                    {
                        destinatario.E06_xLgr = pedido.DELIVERY.ENDERECO.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
                        destinatario.E07_nro = pedido.DELIVERY.NUMERO.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
                        destinatario.E08_xCpl = pedido.DELIVERY.COMPLEMENTO.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
                        destinatario.E09_xBairro = pedido.DELIVERY.BAIRRO.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
                        destinatario.E13_CEP = pedido.DELIVERY.CEP.SelecionarDigitosNumericos().LadoEsquerdo(8, true);
                        destinatario.E16_fone = pedido.DELIVERY.FONEPRINCIPAL.SelecionarDigitosNumericos();

                        destinatario.E10_cMun = config.CODIGOMUNICIPIO ?? 0;
                        destinatario.E11_xMun = pedido.DELIVERY.CIDADE.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
                        destinatario.E12_UF = pedido.DELIVERY.UF;

                        // When the delivery state differs from the issuer's, the city and state
                        // are replaced with the issuer's, so they agree with the CONFIG
                        // municipality code already set. For example, delivery UF "RJ" with config
                        // UF "SP" ends with the config city and "SP". A null delivery UF is
                        // replaced the same way.
                        if (destinatario.E12_UF != config.UF)
                        {
                            destinatario.E11_xMun = config.CIDADE.TratarCaracteresEspeciais().Trim();
                            destinatario.E12_UF = config.UF;
                        }
                    }
                    else if (localEntrega == LocaisDadosDestinatarioNota.Cliente)
                    {
                        // Reads the principal address again. It was already checked above as
                        // non-null with a street, so the fields below can be read directly.
                        enderecoCliente = pedido.CONTATOS.ENDERECOS.Where(r => r.PRINCIPAL).FirstOrDefault();

                        destinatario.E06_xLgr = enderecoCliente.LOGRADOURO.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
                        destinatario.E07_nro = enderecoCliente.NUMERO.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
                        destinatario.E08_xCpl = enderecoCliente.COMPLEMENTO.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
                        destinatario.E09_xBairro = enderecoCliente.BAIRRO.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
                        destinatario.E13_CEP = enderecoCliente.CEP.SelecionarDigitosNumericos().LadoEsquerdo(8, true);
                        destinatario.E16_fone = pedido.CONTATOS.FONEPRINCIPAL.SelecionarDigitosNumericos();

                        destinatario.E10_cMun = enderecoCliente.CODIGOMUNICIPIO;
                        destinatario.E11_xMun = enderecoCliente.CIDADE.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
                        destinatario.E12_UF = enderecoCliente.UF;

                        // The issuer's municipality code fills in only when the address has no
                        // code and the address is in the issuer's state. An address in another
                        // state with no code keeps cMun null.
                        if (!destinatario.E10_cMun.HasValue && destinatario.E12_UF == config.UF)
                        {
                            destinatario.E10_cMun = config.CODIGOMUNICIPIO ?? 0;
                        }
                    }

                    destinatario.E14_cPais = ConstantesFiscal.CodigoPais;
                    destinatario.E15_xPais = ConstantesFiscal.NomePais;

                    // Foreign recipients get fixed municipality and state values. The country is
                    // replaced only when a principal customer address with a country code was
                    // read, which happens only on the customer path and never for deliveries.
                    if (destinatario.E03a_idEstrangeiro != null)
                    {
                        destinatario.E11_xMun = "EXTERIOR";
                        destinatario.E12_UF = "EX";
                        destinatario.E10_cMun = 9999999;

                        if (enderecoCliente != null && enderecoCliente.CODIGOPAIS.HasValue)
                        {
                            destinatario.E14_cPais = enderecoCliente.CODIGOPAIS;

                            destinatario.E15_xPais = new OpcoesPreenchimentoService(null, Db).SelecionarPaisBacem(enderecoCliente.CODIGOPAIS.Value);
                        }
                    }

                    // A street or district shorter than 2 characters is replaced with "N/D". A
                    // null one stays null because the lifted comparison is false. An empty number
                    // becomes "S/N".
                    if (destinatario.E06_xLgr?.Count() < 2)
                    {
                        destinatario.E06_xLgr = "N/D";
                    }

                    if (string.IsNullOrEmpty(destinatario.E07_nro))
                    {
                        destinatario.E07_nro = "S/N";
                    }

                    if (destinatario.E09_xBairro?.Count() < 2)
                    {
                        destinatario.E09_xBairro = "N/D";
                    }

                    // Only a non-empty CEP shorter than 8 digits is passed through
                    // PreencherComZerosEsquerda with length 8. For example, a 7-digit CEP is
                    // handled here, while an empty one is left as it is.
                    if (destinatario.E13_CEP.IsNotNullOrEmpty() && destinatario.E13_CEP.Count() < 8)
                    {
                        destinatario.E13_CEP = destinatario.E13_CEP.PreencherComZerosEsquerda(8);
                    }

                    respNfce.Destinatario = destinatario;

                    response = new SingleResponse<DadosDestinatarioResp>(respNfce);
                }
            }
            catch (ResponseException ex)
            {
                // Expected validation errors log only their message. Any other exception is logged
                // with its details and returned with a generic message.
                Logger?.WriteError(ex.Message);
                response = new SingleResponse<DadosDestinatarioResp>(ex);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "General");
                response = new SingleResponse<DadosDestinatarioResp>(ex, "Ocorreu um erro ao selecionar os dados do destinatário.");
            }

            return response;
        }

        /// <summary>
        /// Builds the NF-e recipient from the customer's contact record rather than from the
        /// order's document fields. There is no try/catch: a missing order, a null
        /// CODIGOCONTATOCLIENTE (.Value throws) or a missing contact raises to the caller.
        /// codMunicipioIbge is the fallback when the contact has no municipality code.
        /// </summary>
        public SingleResponse<DadosDestinatarioResp> SelecionarDadosDestinatarioNFe(int codPedido, int codMunicipioIbge)
        {
            DadosDestinatarioResp respNfe = null;
            NFeInfoDestinatario destinatario = null;
            string sNome = null;

            IndicadoresIEDestinatario cte = IndicadoresIEDestinatario.NaoContribuinte;

            Db.CONFIG.First();

            PEDIDOS Pedido = Db.PEDIDOS
                    .Include("DELIVERY")
                    .Include("CONTATOS")
                    .FirstOrDefault(r => r.CODIGO == codPedido);

            Consumer.Services.Cliente.ClienteService clienteService = new(Logger, Db);

            // ObterDocumentoCliente supplies the document type and numbers (Cpf, Cnpj, IE, Rg,
            // Estrangeiro) that drive the contributor choice and the document switch below.
            var cliente = clienteService.ObterDocumentoCliente(Pedido.CODIGOCONTATOCLIENTE.Value);

            CONTATOS contatocliente = Db.CONTATOS.Find(Pedido.CODIGOCONTATOCLIENTE);

            // The principal address is used only for the country of foreign recipients. Street,
            // city and postal data come from the CONTATOS row.
            ENDERECO endereco = Pedido.CONTATOS.ENDERECOS.Where(r => r.PRINCIPAL).FirstOrDefault();

            // An explicit CONTRIBUINTEICMS wins. It is parsed through its text form, so a stored 1
            // becomes "1". Enum.TryParse accepts numeric text even when no member has that value,
            // and falls back to non-contributor only when the parse fails.
            if (contatocliente.CONTRIBUINTEICMS.HasValue)
            {
                if (!Enum.TryParse(contatocliente.CONTRIBUINTEICMS.ToString(), out cte))
                {
                    cte = IndicadoresIEDestinatario.NaoContribuinte;
                }
            }
            else if (cliente.TipoDocumento == TiposDocumentoDestinatario.Cpf)
            {
                cte = IndicadoresIEDestinatario.NaoContribuinte;
            }
            else if (string.IsNullOrEmpty(cliente.IE) || cliente.IE.ToUpper().StartsWith("ISENT"))
            {
                cte = IndicadoresIEDestinatario.NaoContribuinte;
            }
            else
            {
                cte = IndicadoresIEDestinatario.Contribuinte;
            }

            respNfe = new DadosDestinatarioResp
            {
                Indicador = IndicadoresPresenca.Presencial
            };

            destinatario = new NFeInfoDestinatario()
            {
                CodContato = Pedido.CODIGOCONTATOCLIENTE,
                E16a_indIEDest = (short)cte,
                E17_IE = null
            };

            // This check runs after the recipient is built and returns false with a message; the
            // partly built recipient is discarded.
            if (cliente.TipoDocumento == TiposDocumentoDestinatario.INDEFINIDO)
            {
                return new SingleResponse<DadosDestinatarioResp>(false, $"Tipo de documento do destinatário não definido");
            }

            switch (cliente.TipoDocumento)
            {
                case TiposDocumentoDestinatario.Cpf:
                    destinatario.E03_CPF = cliente.Cpf;

                    // For a CPF contributor the IE sent is taken from the customer's Rg digits,
                    // cut to 14. A CNPJ contributor uses the IE digits instead.
                    if (cte == IndicadoresIEDestinatario.Contribuinte)
                    {
                        destinatario.E17_IE = cliente.Rg.SelecionarDigitosNumericos().LadoEsquerdo(14).Trim();
                    }
                    break;

                case TiposDocumentoDestinatario.Cnpj:
                    destinatario.E02_CNPJ = cliente.Cnpj;
                    if (cte == IndicadoresIEDestinatario.Contribuinte)
                    {
                        destinatario.E17_IE = cliente.IE.SelecionarDigitosNumericos().LadoEsquerdo(14).Trim();
                    }
                    break;

                case TiposDocumentoDestinatario.Estrangeiro:
                    destinatario.E03a_idEstrangeiro = cliente.Estrangeiro;
                    break;
            }

            // Uses AMBIENTENFE, which is separate from the NFC-e AMBIENTE setting, to choose
            // between the real name and the homologation constant. Unlike NFC-e, a short name is
            // not rejected here.
            if (configNfce.AMBIENTENFE == (short)TiposAmbiente.Producao)
            {
                sNome = contatocliente.NOME.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
            }
            else
            {
                sNome = ConstantesNF.NFeAmbienteHomologacao;
            }

            destinatario.E04_xNome = sNome;
            // The number is trimmed but not cut, and it gets no "S/N" default in this method. The
            // other text fields are cleaned and cut to 60.
            destinatario.E06_xLgr = contatocliente.ENDERECO.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
            destinatario.E07_nro = contatocliente.NUMERO?.TratarCaracteresEspeciais().Trim();
            destinatario.E08_xCpl = contatocliente.COMPLEMENTO.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
            destinatario.E09_xBairro = contatocliente.BAIRRO.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
            destinatario.E11_xMun = contatocliente.CIDADE.TratarCaracteresEspeciais().LadoEsquerdo(60, true);
            destinatario.E12_UF = contatocliente.UF;
            destinatario.E14_cPais = ConstantesFiscal.CodigoPais;
            destinatario.E15_xPais = ConstantesFiscal.NomePais;
            destinatario.E10_cMun = contatocliente.CODIGOMUNICIPIO;

            // The caller's municipality code is used only when the contact has none. The foreign
            // branch below overrides it in any case.
            if (!destinatario.E10_cMun.HasValue)
            {
                destinatario.E10_cMun = codMunicipioIbge;
            }

            // Foreign recipients get the same fixed municipality and state as in NFC-e. The
            // country is replaced only if the principal address exists and has a country code,
            // whose name is looked up through OpcoesPreenchimentoService.
            if (destinatario.E03a_idEstrangeiro != null)
            {
                destinatario.E11_xMun = "EXTERIOR";
                destinatario.E12_UF = "EX";
                destinatario.E10_cMun = 9999999;

                if (endereco != null)
                {
                    if (endereco.CODIGOPAIS.HasValue)
                    {
                        destinatario.E14_cPais = endereco.CODIGOPAIS;

                        destinatario.E15_xPais = new OpcoesPreenchimentoService(null, Db).SelecionarPaisBacem(endereco.CODIGOPAIS.Value);
                    }
                }
            }

            // The CEP is cut to 8 without zero-padding, and the phone is cut to 14. Unlike NFC-e,
            // the email is included, trimmed, or null when the contact has none.
            destinatario.E13_CEP = contatocliente.CEP.SelecionarDigitosNumericos().LadoEsquerdo(8, true);
            destinatario.E16_fone = contatocliente.FONEPRINCIPAL.SelecionarDigitosNumericos().LadoEsquerdo(14, true);
            destinatario.E19_email = contatocliente.EMAIL?.Trim();

            respNfe.Destinatario = destinatario;

            return new SingleResponse<DadosDestinatarioResp>(respNfe);
        }

        /// <summary>
        /// Variant that fills a flat view model and reports every validation failure as a thrown
        /// ResponseException. Those are caught, logged and returned as error responses. It has no
        /// offline-with-data path like SelecionarDadosDestinatarioNFCe.
        /// </summary>
        public SingleResponse<DadosDestinatarioViewModel> SelecionarDadosDestinatarioNfce00(int codPedido)
        {
            SingleResponse<DadosDestinatarioViewModel> response = null;

            DadosDestinatarioViewModel dadosDest = null;
            ENDERECO enderecoCliente = null;
            LocaisDadosDestinatarioNota localEntrega = LocaisDadosDestinatarioNota.Nenhum;

            try
            {
                CONFIG config = Db.CONFIG.First();

                PEDIDOS pedido = Db.PEDIDOS
                .Include(nameof(PEDIDOS.DELIVERY))
                .Include(nameof(PEDIDOS.CONTATOS))
                   .FirstOrDefault(r => r.CODIGO == codPedido);

                // Fails before any data is read when the document number or type is missing.
                if (!pedido.NUMERODOCUMENTODESTINATARIO.EhValido(quantidadeMinima: 2) || !pedido.TIPODOCUMENTODESTINATARIO.HasValue)
                {
                    throw new ResponseException("Número ou tipo de documento do destinatário inválido!");
                }

                // Any delivery row selects the delivery address, with no check of its contact or
                // delivery type. This differs from SelecionarDadosDestinatarioNFCe.
                if (pedido.DELIVERY != null)
                {
                    localEntrega = LocaisDadosDestinatarioNota.Delivery;
                }
                else if (pedido.CONTATOS != null)
                {
                    localEntrega = LocaisDadosDestinatarioNota.Cliente;
                }

                dadosDest = new DadosDestinatarioViewModel()
                {
                    TipoDocumentoDestinatario = (TiposDocumentoDestinatario)pedido.TIPODOCUMENTODESTINATARIO.Value,
                };

                switch (dadosDest.TipoDocumentoDestinatario)
                {
                    case TiposDocumentoDestinatario.Cnpj:
                        dadosDest.NumeroDocumentoDestinatario = pedido.NUMERODOCUMENTODESTINATARIO.SelecionarDigitosNumericos();
                        break;

                    case TiposDocumentoDestinatario.Cpf:
                        dadosDest.NumeroDocumentoDestinatario = pedido.NUMERODOCUMENTODESTINATARIO.SelecionarDigitosNumericos();
                        break;

                    case TiposDocumentoDestinatario.Estrangeiro:
                        dadosDest.NumeroDocumentoDestinatario = pedido.NUMERODOCUMENTODESTINATARIO;
                        break;
                }

                // In production the chosen source's name must have at least 2 characters after
                // cleaning, or it becomes null and "Nome vazio." is thrown. Outside production the
                // homologation constant is always used.
                if (configNfce.AMBIENTE == (short)TiposAmbiente.Producao)
                {
                    if (localEntrega == LocaisDadosDestinatarioNota.Delivery)
                    {
                        dadosDest.Nome = (pedido.DELIVERY.NOME ?? string.Empty).TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                    }
                    else if (localEntrega == LocaisDadosDestinatarioNota.Cliente)
                    {
                        dadosDest.Nome = (pedido.CONTATOS.NOME ?? string.Empty).TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                    }

                    if (dadosDest.Nome?.Length < 2)
                    {
                        dadosDest.Nome = null;
                    }
                }
                else
                {
                    dadosDest.Nome = ConstantesNF.NFeAmbienteHomologacao;
                }

                if (dadosDest.Nome == null)
                {
                    throw new ResponseException("Nome vazio.");
                }

                if (localEntrega == LocaisDadosDestinatarioNota.Nenhum)
                {
                    throw new ResponseException("Sem identificação de endereço.");
                }

                // Delivery needs a non-empty street. The customer path needs a principal address
                // with a street. Each fails with its own message.
                if (localEntrega == LocaisDadosDestinatarioNota.Delivery)
                {
                    if (string.IsNullOrEmpty(pedido.DELIVERY.ENDERECO))
                    {
                        throw new ResponseException("Endereço de delivery vazio.");
                    }

                    dadosDest.Logradouro = pedido.DELIVERY.ENDERECO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                    dadosDest.Numero = pedido.DELIVERY.NUMERO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                    dadosDest.Complemento = pedido.DELIVERY.COMPLEMENTO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                    dadosDest.Bairro = pedido.DELIVERY.BAIRRO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                    dadosDest.Cep = pedido.DELIVERY.CEP.SelecionarDigitosNumericos().LadoEsquerdo(8).Trim();
                    dadosDest.Fone = pedido.DELIVERY.FONEPRINCIPAL.SelecionarDigitosNumericos().Trim();
                }
                else if (localEntrega == LocaisDadosDestinatarioNota.Cliente)
                {
                    enderecoCliente = pedido.CONTATOS.ENDERECOS.Where(r => r.PRINCIPAL).FirstOrDefault();

                    if (enderecoCliente == null || string.IsNullOrEmpty(enderecoCliente.LOGRADOURO))
                    {
                        throw new ResponseException("Endereço principal do cliente nulo ou vazio.");
                    }

                    dadosDest.Logradouro = enderecoCliente.LOGRADOURO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                    dadosDest.Numero = enderecoCliente.NUMERO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                    dadosDest.Complemento = enderecoCliente.COMPLEMENTO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                    dadosDest.Bairro = enderecoCliente.BAIRRO.TratarCaracteresEspeciais().LadoEsquerdo(60).Trim();
                    dadosDest.Cep = enderecoCliente.CEP.SelecionarDigitosNumericos().LadoEsquerdo(8).Trim();
                    dadosDest.Fone = pedido.CONTATOS.FONEPRINCIPAL.SelecionarDigitosNumericos().Trim();
                }

                // The municipality, city and state always come from CONFIG, whatever the address
                // source.
                dadosDest.CodigoMunicipio = config.CODIGOMUNICIPIO;
                dadosDest.Municipio = config.CIDADE.TratarCaracteresEspeciais();
                dadosDest.UF = config.UF;

                // Same placeholders as the NFC-e method: "N/D" for a street or district shorter
                // than 2, "S/N" for an empty number, and a left zero-fill for a non-empty CEP
                // shorter than 8.
                if (dadosDest.Logradouro?.Count() < 2)
                {
                    dadosDest.Logradouro = "N/D";
                }

                if (string.IsNullOrEmpty(dadosDest.Numero))
                {
                    dadosDest.Numero = "S/N";
                }

                if (dadosDest.Bairro?.Count() < 2)
                {
                    dadosDest.Bairro = "N/D";
                }

                if (dadosDest.Cep.IsNotNullOrEmpty() && dadosDest.Cep.Count() < 8)
                {
                    dadosDest.Cep = dadosDest.Cep.PreencherComZerosEsquerda(8);
                }
            }
            catch (ResponseException ex)
            {
                // When either catch runs, response is set and returned. Otherwise it stays null
                // and the ?? on return wraps dadosDest as success.
                Logger?.WriteError(ex.Message);
                response = new SingleResponse<DadosDestinatarioViewModel>(ex);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "General");
                response = new SingleResponse<DadosDestinatarioViewModel>(false, $"Ocorreu um erro ao selecionar os dados do destinatário: {ex.GetInnerMostExceptionMessage()}");
            }

            // The general catch includes the innermost exception message in the error text.
            return response ?? new SingleResponse<DadosDestinatarioViewModel>(dadosDest);
        }

        /// <summary>
        /// Checks whether the order came through an external ordering channel and, if so, returns
        /// intermediary data for the note.
        /// </summary>
        public SingleResponse<DadosIntermediadorResp> SelecionarDadosIntermediador(int codPedido)
        {
            SingleResponse<DadosIntermediadorResp> response;

            try
            {
                DadosIntermediadorResp resp = new DadosIntermediadorResp();

                // Existe is true when any row in that table points to this order's code. With no
                // row, Intermediador stays null.
                resp.Existe = Db.IFOODPEDIDO.Where(r => r.CODIGOPEDIDOCONSUMER == codPedido).Any();

                if (resp.Existe)
                {
                    // The intermediary CNPJ is a fixed constant. Its registration ID is the
                    // merchant ID read from configuration, so an unset parameter leaves it as
                    // whatever RetornarConfiguracao returns.
                    resp.Intermediador = new NFeInfoIntermediador { YB02_CNPJ = "14380200000121" };

                    ConfiguracaoService service = new(Logger, Db);

                    resp.Intermediador.YB03_idCadIntTran = service.RetornarConfiguracao<string>(ParametrosEnum.IfoodMerchantId).Model;
                }

                response = new SingleResponse<DadosIntermediadorResp>(resp);
            }
            catch (Exception lEx)
            {
                // Any failure becomes an error response with a fixed message and is not logged.
                response = new SingleResponse<DadosIntermediadorResp>(lEx, "Ocorreu um erro ao selecionar o Intermediador.");
            }

            return response;
        }
    }
}
