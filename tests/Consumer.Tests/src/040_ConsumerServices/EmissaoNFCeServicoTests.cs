/*
 * Runs NFC-e issuing end to end against the shared database. A helper inserts a closed table order
 * with its product, fiscal rows and cash payment. PreEnvio runs the pre-send validation that
 * stores the NFINFO, and Emitir sends it through NFCeService to the local fiscal service at
 * ServicosLocais.Fiscal. The tests then read the NFCE row and the TX2 the service kept, or make
 * the service reject the next note. Each test uses its own table number.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CALVONO.Common;
using CALVONO.Common.Fiscal;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.Services;
using Consumer.Services.Fiscal;
using Consumer.Services.V20;
using Consumer.Services.Fiscal.Info;
using Consumer.Services.Fiscal.NFCe;
using Consumer.Tests.Data;
using Consumer.Tests.Suporte;
using FirebirdSql.Data.FirebirdClient;
using MelvoLix;
using Xunit;

namespace Consumer.Tests.Servicos
{
    /// <summary>
    /// Emissão de NFC-e de um pedido fechado pelos serviços fiscais (VendaService.ExecutarPreEnvioVenda gera a NFINFO,
    /// NFCeService.EmitirAsync gera o TX2 e o envia pelo ServicoTSNFCe do 002 ao serviço fiscal local, o stand-in de
    /// Suporte/ServicosLocais). Mesas 400-499.
    /// </summary>
    [Collection("ConsumerDb")]
    public class EmissaoNFCeServicoTests
    {
        private readonly ConsumerDbFixture banco;
        /// <summary>
        /// Collects logged errors, which are added to assertion messages.
        /// </summary>
        private readonly LogTeste log = new LogTeste();
        private readonly ServiceFactory fabrica;
        private readonly ServiceCreator criador;

        public EmissaoNFCeServicoTests(ConsumerDbFixture banco)
        {
            this.banco = banco;
            fabrica = new ServiceFactory(log, banco.ConnectionString);
            // The creator shares the factory's DbSettings, so both reach the same database.
            criador = new ServiceCreator(log, fabrica.DbSettings);
            new TpBanco(banco.ConnectionString).Configurar(fabrica);
        }

        private object Ler(string sql, params object[] valores) => new TpBanco(banco.ConnectionString).Ler(sql, valores);

        /// <summary>Pedido fechado da mesa <paramref name="mesa"/>: 2 x Cerveja Fiscal a 9,50 pagos em dinheiro.</summary>
        private int PedidoFechado(int mesa, string ncm = "22030000")
        {
            var agora = DateTime.Now;
            // Firebird's update or insert ... matching (CODIGO) updates the row when the code
            // exists, so every call can write these domain rows without duplicates.
            Ler("update or insert into PRODUTOTIPO (CODIGO, DESCRICAO) values (1, 'Produto') matching (CODIGO)");
            Ler("update or insert into UNIDADECOMERCIALIZACAO (CODIGO, SIGLA, DESCRICAO) values (400, 'UN', 'Unidade') matching (CODIGO)");
            // Tabelas de domínio fiscal (o script do esquema as cria vazias): só as linhas que o produto usa.
            Ler("update or insert into CFOP (CODIGO, DESCRICAO, CODIGODESCRICAO) values (5102, 'Venda', '5102 - Venda') matching (CODIGO)");
            Ler("update or insert into ORIGEMMERCADORIA (CODIGO, DESCRICAO, CODIGODESCRICAO) values (0, 'Nacional', '0 - Nacional') matching (CODIGO)");
            Ler("update or insert into SITUACAOTRIBUTARIA (CODIGO, TIPO, DESCRICAO, CODIGODESCRICAO) values ('102', 'CSOSN', 'Sem credito', '102 - Sem credito') matching (CODIGO)");
            // Unlike the domain rows, the label, product, detail, ICMS config and payment method
            // are inserted anew on each call, so each order gets its own product.
            var etiqueta = Ler("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('Fiscal 400', 'P', 1) returning CODIGO");
            // The product uses CSOSN 102, CFOP 5102 and origin 0 from the rows above, with the
            // caller's NCM as @p1.
            var produto = Ler("insert into PRODUTOS (COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, CODIGOETIQUETA, NOME, PRECOVENDA, PRECOCUSTO, ESTOQUEMINIMO, ESTOQUEATUAL, ESTOQUECONTROLADO, DESCONTINUADO, ITEMCOZINHA, ISENTOTAXASERVICO, UTILIZANFCE, USACONFIGICMS, PERSONALIZAVEL, ORDEM, CODIGOPRODUTOTIPO, NCM, CFOP, SITUACAOTRIBUTARIA, ORIGEMMERCADORIA, SITUACAOTRIBUTARIAPIS, SITUACAOTRIBUTARIACOFINS, CODIGOUNIDADECOMERCIAL, ALIQUOTATRANSPARENCIA) "
                + "values ('S', 'S', 'N', @p0, 'Cerveja Fiscal', 9.5, 3, 0, 0, 'N', 'N', 'N', 'N', 1, 0, false, 1, 1, @p1, 5102, '102', 0, '49', '49', 400, 10) returning CODIGO", etiqueta, ncm);
            var detalhe = Ler("insert into PRODUTODETALHE (CODIGOPRODUTO, PRECOVENDA, PRECOCUSTO, ESTOQUECONTROLADO, DATAINSERT, DESKTOP, COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, TOTEM) values (@p0, 9.5, 3, false, @p1, true, true, true, false, false) returning CODIGO", produto, agora);
            Ler("insert into CONFIGICMS (NOME, CFOP, ORIGEMMERCADORIA, SITUACAOTRIBUTARIA, CODIGOPRODUTO) values ('Cerveja Fiscal', 5102, 0, '102', @p0)", produto);
            var forma = Ler("insert into FORMASPAGAMENTO (DESCRICAO, ATIVO, CODIGOFISCAL, ONLINE) values ('Dinheiro 400', 1, 1, 0) returning CODIGO");
            // Opening and closing dates are both now, so the order is closed; the table number
            // goes into NUMERO, and every total is 19, which is 2 × 9.5.
            var pedido = Convert.ToInt32(Ler("insert into PEDIDOS (DATAABERTURA, DATAFECHAMENTO, NUMERO, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM, SUBTOTALPAGO, TOTALSERVICO, VALORTOTALITENS, TOTALDESCONTO, TOTALACRESCIMO, VALORTOTAL) "
                + "values (@p0, @p0, @p1, 0, 'M', 'N', 'N', 1, 0, 19, 0, 19, 0, 0, 19) returning CODIGO", agora, mesa));
            Ler("insert into ITENSPEDIDO (CODIGOPEDIDO, CODIGOPRODUTO, QUANTIDADE, VALORUNITARIO, DETALHES, IMPRESSO, PRECOCUSTO, JUNCAOMESA, CODIGOPEDIDOORIGEM, DATAHORACADASTRO, NOMEPRODUTO, CODIGOITEMPEDIDOTIPO, VALORITEM, VALORTOTAL, CODIGOPRODUTODETALHE) "
                + "values (@p0, @p1, 2, 9.5, 'Gelada', 'S', 3, 'N', 0, @p2, 'Cerveja Fiscal', 1, 9.5, 19, @p3)", pedido, produto, agora, detalhe);
            // The single cash payment of 19 covers the whole order.
            Ler("insert into PAGAMENTOS (CODIGOPEDIDO, CODIGOFORMAPAGAMENTO, VALOR, DATAPAGAMENTO, CODIGOCATEGORIACONTAS, PERCENTUALTAXA) values (@p0, @p1, 19, @p2, 1, 0)", pedido, forma, agora);
            return pedido;
        }

        /// <summary>Pré-envio da venda como NFC-e: valida o pedido, calcula os impostos e grava a NFINFO.</summary>
        private Consumer.CommonObjects.Responses.SingleResponse<long> PreEnvio(int pedido)
        {
            // Finds the station by Helper.NomeEstacao or registers it, then passes its code with
            // the same name.
            var estacao = criador.CriarEstacaoService().SelecionarOuCadastrar(Helper.NomeEstacao).Model.CODIGO;
            return criador.CriarVendaService().ExecutarPreEnvioVenda(
                new DadosNotaVendaParam { CodigoPedido = pedido, CodigoEstacao = estacao, NomeEstacao = Helper.NomeEstacao, VersaoSistema = new Version(1, 0) },
                ModelosDocumentoFiscal.NFCe);
        }

        /// <summary>Emite a NFINFO do pedido pelo serviço fiscal local (o de Suporte/ServicosLocais, como o NeverStop da loja).</summary>
        private async Task<Consumer.CommonObjects.Responses.SingleResponse<NotaSalvaViewModel>> Emitir(int pedido)
        {
            var info = PreEnvio(pedido);
            // Emission only goes ahead after a successful pre-send; the failure message joins the
            // response errors and the logged errors.
            Assert.True(info.Success, info.Message + " " + string.Join(" | ", info.ErrorMessages) + " " + string.Join(" | ", log.Erros));

            // The service address is split into host and port for the NeverStop parameters, sent
            // in the homologation environment.
            var endereco = new Uri(ServicosLocais.Fiscal.Endereco);
            return await new NFCeService(log, banco.ConnectionString).EmitirAsync(null,
                new ParametroServicoNeverStop { TipoAmbiente = TiposAmbiente.Homologacao, Endereco = endereco.Host, Porta = endereco.Port.ToString() },
                new EnvioParametroNFCe { ModeloFiscal = ModelosDocumentoFiscal.NFCe }, info.Model);
        }

        // Pedido fechado → NFINFO → TX2 com o item e o total enviado ao serviço fiscal → NFCE autorizada com a chave.
        [Fact]
        public async Task EmiteNFCeDoPedidoFechadoPeloServicoFiscal()
        {
            var pedido = PedidoFechado(401);

            var nota = await Emitir(pedido);

            Assert.True(nota.Success, nota.Message + " " + nota.ErrorMessage + " " + string.Join(" | ", log.Erros));
            Assert.Equal(SituacoesNFCe.Autorizada, nota.Model.Situacao);
            // The stored situation is a small integer, compared against the enum's value.
            Assert.Equal((short)SituacoesNFCe.Autorizada, Convert.ToInt16(Ler("select SITUACAONFCE from NFCE where PEDIDO = @p0", pedido)));
            // O serviço guardou a nota autorizada pela chave que devolveu, com o TX2 recebido.
            var autorizada = ServicosLocais.Fiscal.Consultar((string)Ler("select CHAVEACESSO from NFCE where PEDIDO = @p0", pedido));
            Assert.NotNull(autorizada);
            var tx2 = autorizada.Tx2;
            Assert.StartsWith("numLote=", tx2);
            Assert.Contains("CNPJ_C02=12345678000190\n", tx2);
            Assert.Contains("NCM_I05=22030000\n", tx2);
            // Quantities appear with four decimals and money with two, using a period as
            // separator, and each field line ends with \n.
            Assert.Contains("qCom_I10=2.0000\n", tx2);
            Assert.Contains("vNF_W16=19.00\n", tx2);
            Assert.Contains("vPag_YA03=19.00\n", tx2);
        }

        // Uma rejeição do serviço fiscal fica gravada como NFC-e rejeitada, e a emissão falha.
        [Fact]
        public async Task RejeicaoDoServicoFiscalFicaGravadaComoRejeitada()
        {
            var pedido = PedidoFechado(402);
            // Only the next emission is rejected, with status 539 and this reason.
            ServicosLocais.Fiscal.RecusarProximo(539, "Rejeicao: Duplicidade de NF-e");

            var nota = await Emitir(pedido);

            Assert.False(nota.Success);
            // The rejection text may arrive in either ErrorMessage or Message.
            Assert.Contains("Rejeitada", nota.ErrorMessage ?? nota.Message);
            Assert.Equal((short)SituacoesNFCe.Rejeitada, Convert.ToInt16(Ler("select SITUACAONFCE from NFCE where PEDIDO = @p0", pedido)));
        }

        // Um produto sem NCM válido barra a emissão na validação, antes de qualquer NFINFO.
        [Fact]
        public void ProdutoSemNcmRecusaAEmissao()
        {
            // The product is inserted with an empty NCM.
            var pedido = PedidoFechado(403, ncm: "");

            var info = PreEnvio(pedido);

            Assert.False(info.Success);
            Assert.Contains(info.ErrorMessages, m => m.Contains("NCM inválido"));
            // No NFINFO row exists for the order after the refused pre-send.
            Assert.Equal(0, Convert.ToInt32(Ler("select count(*) from NFINFO where CODPEDIDO = @p0", pedido)));
        }
    }
}
