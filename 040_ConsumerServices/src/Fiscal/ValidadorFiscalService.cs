/*
 * Checks whether the store configuration, products, orders and payments are ready for a fiscal
 * document to be issued, and collects every problem as text instead of stopping at the first one.
 * Each check builds a list of messages. It returns a successful ExecutionResponse when the list is
 * empty, or a failed one that carries the messages. The larger checks call the smaller ones and
 * merge their messages, often folding one item's messages into a single ValidacaoItem line.
 * Inicializar fills the configuration fields that the configuration checks read, so it has to run
 * before them. ValidarEmissao handles one order: the order itself, its products, its payment
 * total, each payment and, for NFe only, the recipient.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using CALVONO.Common.Fiscal;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using CALVONO.Consumer.Data.Context;
using Consumer.Services.Cliente;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Extensions;
using Consumer.Services.Pedido;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Queries go through the Db and Logger inherited from ServiceContext, and every helper service
    /// built inside this class is given that same Db.
    /// </summary>
    public class ValidadorFiscalService : ServiceContext
    {
        /// <summary>
        /// Placed between an item's messages when they are folded into one ValidacaoItem line, as
        /// ValidarProdutosInterno, ValidarPagamentos and ValidarEmissao do.
        /// </summary>
        private const string SEPARADOR = ", ";

        /// <summary>
        /// Store-level data (CNPJ, IE, address fields). It is set only in Inicializar and read only
        /// by ValidarConfig.
        /// </summary>
        private CONFIG config;
        /// <summary>
        /// Fiscal-document settings. They are set only in Inicializar and read by ValidarConfigNFCe
        /// and ValidarConfig.
        /// </summary>
        private CONFIGNFCE configNfce;
        /// <summary>
        /// The document model cast from configNfce when Inicializar runs. It is not refreshed
        /// afterwards, so a later change to the settings row is not seen until Inicializar runs
        /// again.
        /// </summary>
        private ModelosDocumentoFiscal modelo;

        public ValidadorFiscalService()
        {
        }

        public ValidadorFiscalService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        /// <summary>
        /// Loads the first row of CONFIG and of CONFIGNFCE. If CONFIGNFCE has no rows, configNfce
        /// is null and the cast below throws NullReferenceException.
        /// </summary>
        public override void Inicializar()
        {
            this.config = Db.CONFIG.FirstOrDefault();
            this.configNfce = Db.CONFIGNFCE.FirstOrDefault();

            // MODELODOCUMENTOFISCAL is stored as a number, and the cast turns it directly into the
            // enum without checking the range.
            this.modelo = (ModelosDocumentoFiscal)configNfce.MODELODOCUMENTOFISCAL;
        }

        #region [TRIBUTAÇÃO]

        /// <summary>
        /// Runs every ICMS rule and reports all failures together. This is the public entry point,
        /// and ValidarProdutoInterno also reuses it for each product's ICMS configuration.
        /// </summary>
        public IExecutionResponse ValidarConfigIcms(CONFIGICMS item)
        {
            IExecutionResponse resultado = null;
            List<string> listaMensagens = new List<string>();
            // Supplies the option lists that the codes are checked against. A new instance is
            // built on every call and shares this service's Logger and Db.
            OpcoesPreenchimentoService opcoesPreenchimentoService = new OpcoesPreenchimentoService(this.Logger, this.Db);

            //CFOP
            if (opcoesPreenchimentoService.ListarCfop().Count(r => r.CODIGO == item.CFOP) == 0)
            {
                // Reached when no CFOP option's CODIGO equals item.CFOP exactly. Unlike the
                // situation code further down, this value is not trimmed before the comparison.
                listaMensagens.Add("CFOP inválida");
            }

            //Origem de Mercadoria
            if (opcoesPreenchimentoService.ListarOrigemMercadoria().Count(r => r.CODIGO == item.ORIGEMMERCADORIA) == 0)
            {
                // The origin is matched against the CODIGO values of the option list without any
                // trimming.
                listaMensagens.Add("Origem da Mercadoria inválida");
            }

            //Situação Tributária
            if (string.IsNullOrEmpty(item.SITUACAOTRIBUTARIA))
            {
                // A null or empty situation code skips every check that depends on the code, the
                // desonerated-ICMS checks included, so this single message is all the item gets.
                listaMensagens.Add("Situação Tributária inválida");
            }
            else
            {
                // The code is trimmed before the lookup, so " 20" and "20 " both match an option
                // whose CODIGO is "20".
                if (opcoesPreenchimentoService.ListarSituacaoTributaria().Count(r => r.CODIGO == item.SITUACAOTRIBUTARIA.Trim()) == 0)
                {
                    listaMensagens.Add("Situação Tributária inválida");
                }

                // Example: a code of "90" with both ALIQUOTAICMS and ALIQUOTAICMSST null adds this
                // message and, from the next check, the ICMS ST message too.
                if (item.SITUACAOTRIBUTARIA.Trim().In("00", "20", "90", "900") && item.ALIQUOTAICMS == null)
                {
                    listaMensagens.Add("Alíquota do ICMS inválida");
                }

                if (item.SITUACAOTRIBUTARIA.Trim().In("90", "900") && item.ALIQUOTAICMSST == null)
                {
                    listaMensagens.Add("Alíquota do ICMS ST inválida");
                }

                // A code of "101" needs PERCCREDITOSN. A value of zero passes, because only null
                // is rejected.
                if (item.SITUACAOTRIBUTARIA.Trim().In("101") && item.PERCCREDITOSN == null)
                {
                    listaMensagens.Add("Alíquota Aplicável de Cálculo do Crédito Simples Nacional Inválida");
                }

                // A motive of null or 0 counts as missing. Example: PERCICMSDESON 5, motive 0 and
                // code "20" add this message and also the "3, 9 ou 12" message below, because 0 is
                // none of those values.
                if (item.PERCICMSDESON != null && (item.CODIGOMOTIVOICMSDESNONERADO == null || item.CODIGOMOTIVOICMSDESNONERADO == 0))
                {
                    listaMensagens.Add("Motivo do ICMS Desonerado não Informado");
                }

                // The motive must match the situation code only when a desonerated percentage is
                // given. Without one, any motive is accepted.
                if (item.PERCICMSDESON != null)
                {
                    // For codes 20, 70 and 90, the motive must be 3, 9 or 12. A null motive fails
                    // this test as well, because null != 3 is true for a nullable int.
                    if (item.SITUACAOTRIBUTARIA.Trim().In("20", "70", "90") && (item.CODIGOMOTIVOICMSDESNONERADO != 3 && item.CODIGOMOTIVOICMSDESNONERADO != 9 && item.CODIGOMOTIVOICMSDESNONERADO != 12))
                    {
                        listaMensagens.Add("Motivo do ICMS Desonerado Inválido para essa Situação Tributária. Informar Motivo 3, 9 ou 12");
                    }

                    // For code 30, the allowed motives are 6, 7 and 9. Example: motive 9 passes,
                    // and motive 3 adds this message.
                    if (item.SITUACAOTRIBUTARIA.Trim().In("30") && (item.CODIGOMOTIVOICMSDESNONERADO != 6 && item.CODIGOMOTIVOICMSDESNONERADO != 7 && item.CODIGOMOTIVOICMSDESNONERADO != 9))
                    {
                        listaMensagens.Add("Motivo do ICMS Desonerado Inválido para essa Situação Tributária. Informar Motivo 6, 7 ou 9");
                    }
                }
            }

            if (listaMensagens.Count == 0)
            {
                resultado = new ExecutionResponse();
            }
            else
            {
                // The caller reads the individual problems from ErrorMessages. The summary text
                // stays the same no matter how many problems were found.
                resultado = new ExecutionResponse(false, "Existem validações") { ErrorMessages = listaMensagens };
            }

            return resultado;
        }

        #endregion

        /// <summary>
        /// Validates one product against the fiscal rules. Every check runs even after an earlier
        /// one fails, so the caller gets the full list. The param flags switch the PIS, COFINS and
        /// ICMS sections on or off, and the base checks always run.
        /// </summary>
        private IExecutionResponse ValidarProdutoInterno(PRODUTOS item, ValidacaoProdutoParam param)
        {
            IExecutionResponse resultado;
            List<string> listaMensagens = new List<string>();
            OpcoesPreenchimentoService opcoesPreenchimentoService = new OpcoesPreenchimentoService(this.Logger, this.Db);

            //Utiliza para NFC-e
            if (!item.UTILIZANFCE.ToBoolean())
            {
                // Added when UTILIZANFCE does not convert to true. The remaining checks still run.
                listaMensagens.Add("Produto não configurado para nota fiscal");
            }

            //Nome
            if (item.NOME.TratarCaracteresEspeciais().Length < 1)
            {
                // The name counts as invalid when nothing is left of it after
                // TratarCaracteresEspeciais.
                listaMensagens.Add("Nome inválido");
            }

            //Unidade de Comercialização
            if (item.UNIDADECOMERCIALIZACAO1 != null)
            {
                // A missing unit and an unknown unit get different messages. The unit's SIGLA must
                // match the SIGLA of one of the listed options.
                if (opcoesPreenchimentoService.ListarUnidadeComercializacao().Count(r => r.SIGLA == item.UNIDADECOMERCIALIZACAO1.SIGLA) == 0)
                {
                    listaMensagens.Add("Unidade de Comercialização inválida");
                }
            }
            else
            {
                listaMensagens.Add("Unidade de Comercialização vazia");
            }

            //NCM
            if (!item.NCM.EhValido(2))
            {
                listaMensagens.Add("NCM inválido");
            }

            //Alíquota de Transparencia
            if (!item.ALIQUOTATRANSPARENCIA.HasValue)
            {
                // Only presence is tested, so a rate of zero passes.
                listaMensagens.Add("Aliquota de Transparencia vazia");
            }

            //Situação Tributária
            if (param.ValidarPis)
            {
                // ValidarPis is the flag read by the PIS check.
                if (!item.SITUACAOTRIBUTARIAPIS.EhValido(2))
                {
                    listaMensagens.Add("Código da Situação Tributária PIS vazio");
                }
            }
            if (param.ValidarPis)
            {
                if (!item.SITUACAOTRIBUTARIACOFINS.EhValido(2))
                {
                    listaMensagens.Add("Código da Situação Tributária COFINS vazio");
                }
            }


            // The ICMS configuration comes from one of two sources. With USACONFIGICMS set, it is
            // the configuration referenced by item.CONFIGICMS. Otherwise it is the product's own
            // row in CONFIGICMS.
            if (param.ValidarIcms)
            {
                CONFIGICMS configIcms = null;
                if (item.USACONFIGICMS.ToBoolean())
                {
                    if (!item.CONFIGICMS.HasValue)
                    {
                        listaMensagens.Add("Configuração do ICMS não selecionada");
                    }
                    else
                    {
                        // CONFIGICMS1 is the entity reached through the CONFIGICMS key. When it
                        // resolves to null, no message is added and the ICMS rules are skipped.
                        configIcms = item.CONFIGICMS1;
                    }
                }
                else
                {
                    // The product's own configuration is matched by CODIGOPRODUTO. If several rows
                    // match, only the one FirstOrDefault returns is validated.
                    configIcms = Db.CONFIGICMS.Where(r => r.CODIGOPRODUTO == item.CODIGO).FirstOrDefault();

                    if (configIcms == null)
                    {
                        listaMensagens.Add("Configuração do ICMS do produto inexistente");
                    }
                }

                if (configIcms != null)
                {
                    IExecutionResponse response = ValidarConfigIcms(configIcms);
                    if (!response.Success)
                    {
                        // The ICMS messages are added to the product's list without any prefix, so
                        // they read like the product's own messages.
                        listaMensagens.AddRange(response.ErrorMessages);
                    }
                }
            }

            if (listaMensagens.Count == 0)
            {
                resultado = new ExecutionResponse();
            }
            else
            {
                resultado = new ExecutionResponse(false, "Existem validações") { ErrorMessages = listaMensagens };
            }

            return resultado;
        }

        /// <summary>
        /// Uses a newly constructed ValidacaoProdutoParam, so the sections that run are those its
        /// defaults enable. ValidarConfiguracoes and ValidarEmissao both go through this overload.
        /// </summary>
        private IExecutionResponse ValidarProdutosInterno(IEnumerable<PRODUTOS> produtos)
        {
            ValidacaoProdutoParam param = new ValidacaoProdutoParam();
            return ValidarProdutosInterno(produtos, param);
        }

        /// <summary>
        /// Produces one message line for each failing product and none for products that pass. An
        /// empty sequence gives success.
        /// </summary>
        private IExecutionResponse ValidarProdutosInterno(IEnumerable<PRODUTOS> produtos, ValidacaoProdutoParam param)
        {
            IExecutionResponse resultado;
            ValidacaoItem item;
            List<string> listaMensagens = new List<string>();

            foreach (PRODUTOS produto in produtos)
            {
                resultado = ValidarProdutoInterno(produto, param);

                if (!resultado.Success)
                {
                    // Concatenar is given SEPARADOR, so all of the product's messages become one
                    // string. The line is skipped if that string turns out empty.
                    string msg = resultado.ErrorMessages.Concatenar(SEPARADOR, true);

                    if (!string.IsNullOrEmpty(msg))
                    {
                        // Example: CODIGO 15, CODIGOPERSONALIZADO 300 and
                        // AtivaBuscaPersonalizadaProduto "S" give "15 [Cód. Pers.: 300]". With any
                        // other flag value, or with no custom code, the identifier is just "15".
                        string idProduto = produto.CODIGO.ToString();

                        //Caso esteja configurado para exibir busca personalizada do produto,
                        //é usado ele junto no identificador para facilitar a visualizacao do problema
                        //pelo usuario
                        if (clsParametros.AtivaBuscaPersonalizadaProduto == "S" && produto.CODIGOPERSONALIZADO != null)
                            idProduto += " [Cód. Pers.: " + produto.CODIGOPERSONALIZADO.ToString() + "]";

                        // Area combines the product type description with NomeExtendido, so
                        // PRODUTOTIPO must be loaded or loadable for every product that fails.
                        item = new ValidacaoItem
                        {
                            Area = produto.PRODUTOTIPO.DESCRICAO + " " + produto.NomeExtendido,
                            Identificador = idProduto,
                            Mensagem = msg
                        };
                        
                        listaMensagens.Add(item.ToString());
                    }
                }
            }

            if (listaMensagens.Count == 0)
            {
                resultado = new ExecutionResponse();
            }
            else
            {
                // The summary differs from the other validators ("nos produtos"), but callers
                // merge only ErrorMessages.
                resultado = new ExecutionResponse(false, "Existem validações nos produtos.") { ErrorMessages = listaMensagens };
            }

            return resultado;
        }

        /// <summary>
        /// Maps product-detail codes to their parent products and validates those. Details that
        /// share a parent yield that product once per detail, so its messages repeat. An empty code
        /// list gives success.
        /// </summary>
        private IExecutionResponse ValidarProdutosDetalheInterno(IEnumerable<int> codigos, ValidacaoProdutoParam param)
        {
            IExecutionResponse resultado;
            try
            {
                // The codes list is passed into the query, so the check that a detail's CODIGO is
                // in the list is done inside the database query.
                List<PRODUTOS> produtos = Db.PRODUTODETALHE
                    .Where(r => codigos.Contains(r.CODIGO))
                    .Select(r => r.PRODUTOS)
                    .ToList();

                resultado = ValidarProdutosInterno(produtos, param);
            }
            catch (Exception ex)
            {
                // Any failure, whether in the query or in validation, becomes a failed response
                // instead of an exception. Nothing is logged here.
                resultado = new ExecutionResponse(ex);
            }

            return resultado;
        }

        /// <summary>
        /// Public single-product check. It uses a default ValidacaoProdutoParam, so which optional
        /// sections run depends on that type's defaults.
        /// </summary>
        public IExecutionResponse ValidarProduto(PRODUTOS item)
        {
            ValidacaoProdutoParam param = new ValidacaoProdutoParam();
            return ValidarProdutoInterno(item, param);
        }

        /// <summary>
        /// Checks the fiscal-document settings held in configNfce. Each problem becomes a
        /// ValidacaoItem under the area "Configurações da Nota Fiscal" and is turned into a string
        /// only at the end.
        /// </summary>
        private ExecutionResponse ValidarConfigNFCe()
        {
            ExecutionResponse resultado;
            ValidacaoItem item = null;
            List<ValidacaoItem> listaMensagens = new List<ValidacaoItem>();

            //Utiliza NFC-e
            if (!configNfce.UTILIZANFCE.ToBoolean())
            {
                item = new ValidacaoItem("Configurações da Nota Fiscal", "Utiliza Nota Fiscal desativado (não configurado para uso da Nota Fiscal)");
                listaMensagens.Add(item);
            }

            //Endereço do Servidor NeverStop
            if (!configNfce.ENDERECOSERVIDOR.EhValido(2))
            {
                item = new ValidacaoItem("Configurações da Nota Fiscal", "Endereço do Servidor NeverStop inválido");
                listaMensagens.Add(item);
            }

            ModelosDocumentoFiscal modelo = (ModelosDocumentoFiscal)configNfce.MODELODOCUMENTOFISCAL;

            // The signature and the SAT version are required only for the SAT and MFe models.
            // Other models skip both checks.
            if (modelo == ModelosDocumentoFiscal.SAT || modelo == ModelosDocumentoFiscal.MFe)
            {
                //ASSINATURAAPLICATIVO
                if (!configNfce.ASSINATURAAPLICATIVO.EhValido(1))
                {
                    item = new ValidacaoItem("Configurações da Nota Fiscal", "Assinatura do Aplicativo inválida");
                    listaMensagens.Add(item);
                }

                //VERSAOSAT
                if (!configNfce.VERSAOSAT.HasValue)
                {
                    item = new ValidacaoItem("Configurações da Nota Fiscal", "Versão do SAT inválida");
                    listaMensagens.Add(item);
                }
            }

            modelo = (ModelosDocumentoFiscal)configNfce.MODELODOCUMENTOFISCAL;
            // The card accreditor is required for NFCe and SAT. A store on the SAT model is
            // therefore held to both model-specific blocks, while MFe gets only the first one.
            if (modelo == ModelosDocumentoFiscal.NFCe || modelo == ModelosDocumentoFiscal.SAT)
            {
                //CREDENCIADORACARTAO
                if (!configNfce.CREDENCIADORACARTAO.HasValue)
                {
                    item = new ValidacaoItem("Configurações da Nota Fiscal", "Credenciadora do Cartão inválida");
                    listaMensagens.Add(item);
                }
            }

            if (listaMensagens.Count == 0)
            {
                resultado = new ExecutionResponse();
            }
            else
            {
                resultado = new ExecutionResponse(false, "Existem validações");
                // Each item's ToString output is appended to ErrorMessages of the response just
                // created, keeping the order in which the problems were found.
                listaMensagens.ForEach(r => resultado.ErrorMessages.Add(r.ToString()));
            }

            return resultado;
        }

        /// <summary>
        /// Checks the store data in config. CNPJ and IE are always checked. The identity and
        /// address fields are checked only in the case described below.
        /// </summary>
        private ExecutionResponse ValidarConfig()
        {
            ExecutionResponse resultado;
            ValidacaoItem item = null;
            List<ValidacaoItem> listaMensagens = new List<ValidacaoItem>();

            //CNPJ
            if (!config.CNPJ.EhValido(14))
            {
                item = new ValidacaoItem("Configurações", "CNPJ inválido");
                listaMensagens.Add(item);
            }

            //IE
            if (!config.IE.EhValido(2))
            {
                item = new ValidacaoItem("Configurações", "IE inválido (informe 'ISENTO', caso não possua)");
                listaMensagens.Add(item);
            }

            // Uses the modelo field set by Inicializar. Example: a store on the SAT model with
            // UTILIZANFE false is checked only for CNPJ and IE.
            if (modelo == ModelosDocumentoFiscal.NFCe || configNfce.UTILIZANFE.ToBoolean())
            {
                //RAZAOSOCIAL
                if (!config.RAZAOSOCIAL.EhValido(2))
                {
                    item = new ValidacaoItem("Configurações", "Razão Social inválida");
                    listaMensagens.Add(item);
                }

                //NOMEESTABELECIMENTO
                if (!config.NOMEESTABELECIMENTO.EhValido(1))
                {
                    item = new ValidacaoItem("Configurações", "Nome Fantasia inválido");
                    listaMensagens.Add(item);
                }

                //ENDERECO
                if (!config.ENDERECO.EhValido(2))
                {
                    item = new ValidacaoItem("Configurações", "Endereço inválido");
                    listaMensagens.Add(item);
                }

                //NUMERO
                if (!config.NUMERO.EhValido(1))
                {
                    item = new ValidacaoItem("Configurações", "Número inválido");
                    listaMensagens.Add(item);
                }

                //BAIRRO
                if (!config.BAIRRO.EhValido(2))
                {
                    item = new ValidacaoItem("Configurações", "Bairro inválido");
                    listaMensagens.Add(item);
                }

                //CODIGOMUNICIPIO
                if (!config.CODIGOMUNICIPIO.HasValue)
                {
                    item = new ValidacaoItem("Configurações", "Código do Município não preenchido");
                    listaMensagens.Add(item);
                }

                //CIDADE
                if (!config.CIDADE.EhValido(2))
                {
                    item = new ValidacaoItem("Configurações", "Cidade inválida");
                    listaMensagens.Add(item);
                }

                //UF
                if (!config.UF.EhValido(2))
                {
                    item = new ValidacaoItem("Configurações", "UF inválida");
                    listaMensagens.Add(item);
                }

                //CODIGOUF
                if (!config.CODIGOUF.HasValue)
                {
                    item = new ValidacaoItem("Configurações", "Código da UF inválido");
                    listaMensagens.Add(item);
                }

                //CEP
                if (!config.CEP.EhValido(8))
                {
                    item = new ValidacaoItem("Configurações", "CEP inválido");
                    listaMensagens.Add(item);
                }

                //TELEFONE
                if (!config.TELEFONE.EhValido(6))
                {
                    item = new ValidacaoItem("Configurações", "Telefone inválido");
                    listaMensagens.Add(item);
                }
            }

            if (listaMensagens.Count == 0)
            {
                resultado = new ExecutionResponse();
            }
            else
            {
                resultado = new ExecutionResponse(false, "Existem validações");
                listaMensagens.ForEach(r => resultado.ErrorMessages.Add(r.ToString()));
            }

            return resultado;
        }

        /// <summary>
        /// Combines the configuration checks. With tudo false, only the fiscal-document settings
        /// are checked. With tudo true, it adds the store data and every product returned by
        /// ListarFiscal, all merged into one response.
        /// </summary>
        public IExecutionResponse ValidarConfiguracoes(bool tudo)
        {
            IExecutionResponse resultado;
            List<string> listaMensagens = new List<string>();

            resultado = ValidarConfigNFCe();
            if (!resultado.Success)
            {
                listaMensagens.AddRange(resultado.ErrorMessages);
            }

            if (!tudo)
            {
                // Returns the settings result unchanged, so the list built above is not used in
                // this case.
                return resultado;
            }

            resultado = ValidarConfig();
            if (!resultado.Success)
            {
                listaMensagens.AddRange(resultado.ErrorMessages);
            }

            // Validates the products with the default parameter set, the same way ValidarEmissao
            // does.
            var produtos = Db.PRODUTOS.ListarFiscal();
            resultado = ValidarProdutosInterno(produtos);

            if (!resultado.Success)
            {
                listaMensagens.AddRange(resultado.ErrorMessages);
            }

            if (listaMensagens.Count == 0)
            {
                resultado = new ExecutionResponse();
            }
            else
            {
                resultado = new ExecutionResponse(false, "Existem validações") { ErrorMessages = listaMensagens };
            }

            return resultado;
        }

        /// <summary>
        /// Runs three independent checks on the order, and all failures are reported together.
        /// </summary>
        private IExecutionResponse ValidarPedido(PEDIDOS pedido, ModelosDocumentoFiscal modelo)
        {
            IExecutionResponse resultado;
            List<string> listaMensagens = new List<string>();

            // Verificar se a nota não foi emitida antes.
            if (pedido.NOTAEMITIDA.ToBoolean())
            {
                listaMensagens.Add("Nota fiscal já emitida para este pedido");
            }

            // Verificar se tem itens sem valor
            if (pedido.VALORTOTALITENS.ToDecimal() == 0)
            {
                listaMensagens.Add("O valor total dos itens é igual a zero.");
            }

            // Verificar o total a pagar
            decimal totalApagar = pedido.ValorFinal;
            // Uses ValorFinal rather than the items total. Example: items totalling 100 with
            // ValorFinal 0 pass the zero-items check but fail this one.
            if (totalApagar <= 0)
            {
                listaMensagens.Add("O total a pagar do pedido não permite a emissão da nota fiscal: " + totalApagar.ConverterComCasasDecimais(2));
            }

            if (listaMensagens.Count == 0)
            {
                resultado = new ExecutionResponse();
            }
            else
            {
                resultado = new ExecutionResponse(false, "Existem validações") { ErrorMessages = listaMensagens };
            }

            return resultado;
        }

        /// <summary>
        /// Requires the order to be linked to a client and the client to have some document type.
        /// Only ValidarEmissao calls this, and only for NFe.
        /// </summary>
        private ExecutionResponse ValidarDestinatario(PEDIDOS pedido)
        {
            ExecutionResponse resultado;
            List<string> listaMensagens = new List<string>();

            // Serão emitidas apenas notas para clientes cadastrados
            if (!pedido.CODIGOCONTATOCLIENTE.HasValue)
            {
                listaMensagens.Add(string.Format("O pedido {0} não possui cliente cadastrado!", pedido.CODIGO));
            }
            else
            {
                // Find may return null. The ?. below then leaves the name blank in the message,
                // but the message is still produced.
                CONTATOS cliente = Db.CONTATOS.Find(pedido.CODIGOCONTATOCLIENTE);
                ClienteService clienteService = new ClienteService(Logger, Db);
                // The document type is decided by ClienteService. A type of Nenhum is the only
                // case rejected here.
                DocumentoCliente documento = clienteService.ObterDocumentoCliente(pedido.CODIGOCONTATOCLIENTE.Value);
                // Deve possuir pelo menos um documento
                if (documento.TipoDocumento == TiposDocumentoDestinatario.Nenhum)
                {
                    listaMensagens.Add("Tipo de documento do cliente " + cliente?.NOME + " inválido! Por favor, verifique se os documentos e endereço do cliente estão preenchidos corretamente!");
                }
            }

            if (listaMensagens.Count == 0)
            {
                resultado = new ExecutionResponse();
            }
            else
            {
                resultado = new ExecutionResponse(false, "Existem validações") { ErrorMessages = listaMensagens };
            }

            return resultado;
        }

        /// <summary>
        /// Checks one payment. The check only applies when the fiscal code of the payment method is
        /// 3 or 4. FORMASPAGAMENTO must be available, which the Include in ValidarEmissao provides.
        /// </summary>
        private ExecutionResponse ValidarPagamento(PAGAMENTOS item)
        {
            ExecutionResponse resultado;
            List<string> listaMensagens = new List<string>();
            // Verificar pagamentos em cartões
            if (item.FORMASPAGAMENTO.CODIGOFISCAL == 3 || item.FORMASPAGAMENTO.CODIGOFISCAL == 4)
            {
                if (item.OPERADORACARTAO1 == null)
                {
                    // The value is formatted with "n2", which follows the current culture's digit
                    // grouping and decimal separator. The wording comes from a resource string.
                    string msg = string.Format(ValidadorNotaFiscalServiceRes.PagamentoCartaoSemOperadora, item.VALOR.ToDecimal().ToString("n2"), item.FORMASPAGAMENTO.DESCRICAO);
                    listaMensagens.Add(msg);
                }
            }
            if (listaMensagens.Count == 0)
            {
                resultado = new ExecutionResponse();
            }
            else
            {
                resultado = new ExecutionResponse(false, "Existem validações") { ErrorMessages = listaMensagens };
            }

            return resultado;
        }

        /// <summary>
        /// Produces one line per failing payment, labelled "Pagamento". The payment value with two
        /// decimals serves as the identifier, so two failing payments of the same amount give lines
        /// that look the same.
        /// </summary>
        private ExecutionResponse ValidarPagamentos(IEnumerable<PAGAMENTOS> pagamentos)
        {
            ExecutionResponse resultado;
            ValidacaoItem item;
            List<string> listaMensagens = new List<string>();

            foreach (PAGAMENTOS pagamento in pagamentos)
            {
                resultado = ValidarPagamento(pagamento);

                if (!resultado.Success)
                {
                    string msg = resultado.ErrorMessages.Concatenar(SEPARADOR, true);

                    if (!string.IsNullOrEmpty(msg))
                    {
                        item = new ValidacaoItem
                        {
                            Area = "Pagamento",
                            Identificador = pagamento.VALOR.ConverterComCasasDecimais(2),
                            Mensagem = msg
                        };
                        listaMensagens.Add(item.ToString());
                    }
                }
            }

            if (listaMensagens.Count == 0)
            {
                resultado = new ExecutionResponse();
            }
            else
            {
                resultado = new ExecutionResponse(false, "Existem validações") { ErrorMessages = listaMensagens };
            }

            return resultado;
        }

        /// <summary>
        /// Validates one order before issuing and returns every problem it finds. A missing order
        /// and unexpected exceptions are logged when a Logger exists and are returned as failed
        /// responses, so callers always get a response.
        /// </summary>
        public IExecutionResponse ValidarEmissao(int codigoPedido, ModelosDocumentoFiscal modeloDoc)
        {
            IExecutionResponse resultado;
            ValidacaoItem item;
            List<string> listaMensagens = new List<string>();

            try
            {
                // If no order has this code, the ResponseException thrown next is caught below,
                // logged and returned as the result.
                PEDIDOS ped = Db.PEDIDOS.Where(r => r.CODIGO == codigoPedido).FirstOrDefault();

                if (ped == null)
                    throw new ResponseException(string.Format("Pedido {0} não encontrado.", codigoPedido));

                // Order-level messages are folded into one line under the area "Pedido".
                resultado = ValidarPedido(ped, modelo);
                if (!resultado.Success)
                {
                    string msg = resultado.ErrorMessages.Concatenar(SEPARADOR, true);

                    if (!string.IsNullOrEmpty(msg))
                    {
                        item = new ValidacaoItem("Pedido", msg);
                        listaMensagens.Add(item.ToString());
                    }
                }

                // The order service is built without a logger but shares Db, so its queries run on
                // the same context.
                PedidoComumService pedidoService = new PedidoComumService(null, Db);
                var produtosDoPedido = pedidoService.SelecionarProdutosNotaFiscalValidacao(ped.CODIGO);

                resultado = ValidarProdutosInterno(produtosDoPedido);
                if (!resultado.Success)
                {
                    listaMensagens.AddRange(resultado.ErrorMessages);
                }

                // The payment-total check returns a single ErrorMessage, which is added as it is
                // rather than being folded into a ValidacaoItem.
                resultado = pedidoService.ValidarPagamentoFiscal(codigoPedido);
                if (!resultado.Success)
                {
                    listaMensagens.Add(resultado.ErrorMessage);
                }

                // Include loads FORMASPAGAMENTO, which ValidarPagamento reads. Rows with a
                // DATADELETE value are left out, so removed payments are not validated.
                var pagamentos = Db.PAGAMENTOS.Include(r => r.FORMASPAGAMENTO)
                    .Where(r => r.CODIGOPEDIDO == ped.CODIGO && r.DATADELETE == null).ToList();
                resultado = ValidarPagamentos(pagamentos);
                if (!resultado.Success)
                {
                    listaMensagens.AddRange(resultado.ErrorMessages);
                }
                
                // The recipient is checked only for NFe, whatever other model the store uses.
                if (modeloDoc == ModelosDocumentoFiscal.NFe)
                {
                    resultado = ValidarDestinatario(ped);
                    if (!resultado.Success)
                    {
                        string msg = resultado.ErrorMessages.Concatenar(SEPARADOR, true);

                        if (!string.IsNullOrEmpty(msg))
                        {
                            item = new ValidacaoItem("Destinatário", msg);
                            listaMensagens.Add(item.ToString());
                        }
                    }
                }

                if (listaMensagens.Count == 0)
                {
                    resultado = new ExecutionResponse();
                }
                else
                {
                    // The summary names the order so that messages from several orders can be told
                    // apart.
                    resultado = new ExecutionResponse(false, string.Format("Pedido {0} não passou pelo processo de validação para emissão de nota fiscal.", codigoPedido)) { ErrorMessages = listaMensagens };
                }
            }
            catch (ResponseException ex)
            {
                // The ResponseException already carries its response, which is returned unchanged.
                Logger?.WriteResponse(ex.Response);
                resultado = ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                resultado = new ExecutionResponse(ex);
            }

            return resultado;
        }

        /// <summary>
        /// Validates the products whose details appear in the invoice items of one reclassification
        /// record. Only the base product checks run, and any exception becomes a failed response.
        /// </summary>
        public IExecutionResponse ValidarReclassificacao(int codReclassificacao)
        {
            IExecutionResponse resultado;
            try
            {
                // Collects detail codes through NFINFO.CODPRODUTONFRECLAS. When no item matches,
                // the list is empty and the result is success.
                List<int> codigos = Db.NFITEM.Where(r => r.NFINFO.CODPRODUTONFRECLAS == codReclassificacao)
                    .Select(r => r.CODPRDUTODETALHE).ToList();

                // With ValidarIcms and ValidarPis both false, the ICMS, PIS and COFINS sections of
                // ValidarProdutoInterno are all skipped.
                ValidacaoProdutoParam param = new ValidacaoProdutoParam
                {
                    ValidarIcms = false,
                    ValidarPis = false,
                    ValidarCofins = false
                };

                resultado = ValidarProdutosDetalheInterno(codigos, param);
            }
            catch (Exception ex)
            {
                resultado = new ExecutionResponse(ex);
            }

            return resultado;
        }
    }
}
