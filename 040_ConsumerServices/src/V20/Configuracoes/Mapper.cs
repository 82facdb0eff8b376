/*
 * Extension methods that turn configuration entity rows (CONFIG, CONFIGNFCE, CONFIGLOCAL) into the
 * settings models, plus one method that writes a PedidoConfig back into a CONFIG row. Text flag
 * columns are compared with OpcoesSN.Sim and integer switches with 1, so any other stored value
 * reads as false. Several readers start from a generic MapObject copy and then set fields by hand.
 * MapPedido and Map mirror each other: reading a row and writing the model back turns each flag
 * into "S" or "N" and the mesa/comanda column into "M" or "C".
 */
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.Services.V20.Configuracoes
{
    public static class Mapper
    {
        public static CupomConfig MapCupom(this CONFIG source)
        {
            var cupom = new CupomConfig();

            cupom.AgruparItens = source.AGRUPARITENS == OpcoesSN.Sim;
            cupom.ExibirCnpj = source.EXIBIRDOCUMENTOCUPOM == OpcoesSN.Sim;
            cupom.MensagemCupom1 = source.MENSAGEMCUPOM1;
            cupom.MensagemCupom2 = source.MENSAGEMCUPOM2;
            
            // Only the exact value "M" selects the table label; any other value, including null or
            // a lowercase "m", gets the comanda label, because string equality here is
            // case-sensitive.
            if(source.MESAOUCOMANDA == "M")
            {
                cupom.MesaOuComandaDescricao = Resources.GeralRes.Mesa;
            }
            else
            {
                cupom.MesaOuComandaDescricao = Resources.GeralRes.Comanda;
            }

            cupom.RemoverObservacoesCupom = source.REMOVEROBSERVACOESCUPOM == OpcoesSN.Sim;
            cupom.RemoverComplementosCupom = source.REMOVERCOMPLEMENTOSCUPOM == OpcoesSN.Sim;
            cupom.ImprimirCodigoProdutoCupomCozinha = source.IMPRIMIRCODPRODCUPOMCOZINHA == OpcoesSN.Sim;
            cupom.AtivaBuscaPersonalizadaProduto = source.ATIVABUSCAPERSONALIZADAPRODUTO == OpcoesSN.Sim;

            return cupom;
        }

        public static EstabelecimentoConfig MapEstabelecimento(this CONFIG source)
        {
            // MapObject fills whatever it matches by itself; the assignments below run afterwards,
            // so they take precedence over anything the generic copy produced for those
            // properties.
            EstabelecimentoConfig estabelecimento = source.MapObject<EstabelecimentoConfig>();

            estabelecimento.NomeEstabelecimento = source.NOMEESTABELECIMENTO;
            estabelecimento.RazaoSocial = source.RAZAOSOCIAL;
            estabelecimento.Cnpj = source.CNPJ;
            estabelecimento.Ie = source.IE;
            estabelecimento.Telefone = source.TELEFONE;
            estabelecimento.Endereco = source.ENDERECO;
            estabelecimento.Numero = source.NUMERO;
            estabelecimento.Complemento = source.COMPLEMENTO;
            estabelecimento.Bairro = source.BAIRRO;
            estabelecimento.Cidade = source.CIDADE;
            estabelecimento.UF = source.UF;
            estabelecimento.Cep = source.CEP;
            estabelecimento.CodigoUF = source.CODIGOUF;
            estabelecimento.CodigoMunicipio = source.CODIGOMUNICIPIO;

            return estabelecimento;
        }

        public static LicencaConfig MapLicenca(this CONFIG source)
        {
            LicencaConfig licenca = source.MapObject<LicencaConfig>();

            licenca.CodigoClienteGestor = source.CODIGOCLIENTEGESTOR;
            licenca.CodigoComputadorGestor = source.CODIGOCOMPUTADORGESTOR;
            licenca.Token65 = source.TOKEN65;

            return licenca;
        }

        public static PedidoConfig MapPedido(this CONFIG source)
        {
            PedidoConfig pedido = source.MapObject<PedidoConfig>();

            pedido.AtribuiUsuarioNovoPedido = source.ATRIBUIRUSUARIONOVOPEDIDO == OpcoesSN.Sim;
            pedido.AtribuiUsuarioNovoPedidoEntregador = source.ATRIBUIRUSUNOVOPEDENTREGADOR == OpcoesSN.Sim;
            pedido.RemovePedidoVazioAutomatico = source.REMOVERPEDIDOVAZIOAUTOMATICO == OpcoesSN.Sim;
            pedido.PercentualTaxaServico = source.TAXASERVICO;
            pedido.ImprimeContaAoMarcarFechamento = source.IMPRIMIRCONTAAOMARCARFECHAMENTO == OpcoesSN.Sim;
            pedido.ImprimeCupomCancelamento = source.IMPRIMIRCUPOMCANCELAMENTO == OpcoesSN.Sim;
            // Same rule as MapCupom: "M" gives Mesa, anything else gives Comanda. A stored "X"
            // therefore reads as Comanda, and Map then writes it back as "C".
            pedido.Opcao = source.MESAOUCOMANDA == "M" ? OpcoesSenha.Mesa : OpcoesSenha.Comanda;
            // This flag goes through Helper.ToBooleanSN instead of the direct OpcoesSN.Sim
            // comparison used by the flags above.
            pedido.CobraPizzaMaiorValor = Helper.ToBooleanSN(source.PIZZAVALORMAIOR);

            return pedido;
        }

        public static void Map(this PedidoConfig source, CONFIG dest)
        {
            // Copying properties first lets the explicit writes below decide the columns whose
            // names differ from the model, and the "S"/"N" columns where the model holds a bool.
            source.CopyPropertiesTo(dest);

            dest.REMOVERPEDIDOVAZIOAUTOMATICO = source.RemovePedidoVazioAutomatico ? "S" : "N";
            dest.ATRIBUIRUSUARIONOVOPEDIDO = source.AtribuiUsuarioNovoPedido ? "S" : "N";
            dest.ATRIBUIRUSUNOVOPEDENTREGADOR = source.AtribuiUsuarioNovoPedidoEntregador ? "S" : "N";
            dest.TAXASERVICO = source.PercentualTaxaServico;
            dest.IMPRIMIRCONTAAOMARCARFECHAMENTO = source.ImprimeContaAoMarcarFechamento ? "S" : "N";
            dest.IMPRIMIRCUPOMCANCELAMENTO = source.ImprimeCupomCancelamento ? "S" : "N";
            // Any Opcao other than Mesa is written as "C", which matches how MapPedido reads every
            // value other than "M".
            dest.MESAOUCOMANDA = source.Opcao == OpcoesSenha.Mesa ? "M" : "C";
            dest.PIZZAVALORMAIOR = source.CobraPizzaMaiorValor ? "S" : "N";
        }

        /// <summary>
        /// Integer switches count as on only when they equal exactly 1, so a stored 0 or 2 both
        /// read as off. The enum properties are plain casts, so a stored number with no matching
        /// enum member passes through unchecked. UF comes from the caller's argument, not from this
        /// row.
        /// </summary>
        public static FiscalConfig MapConfig(this CONFIGNFCE source, string UF)
        {
            return new FiscalConfig
            {
                NFCeAtivo = source.UTILIZANFCE == 1,
                NFeAtivo = source.UTILIZANFE == 1,
                ModeloDocumentoFiscal = (ModelosDocumentoFiscal)source.MODELODOCUMENTOFISCAL,
                Regime = (RegimesTributarios)source.REGIMETRIBUTARIO,
                UF = UF,
                GravarDocumento = Helper.ToBoolean(source.GRAVACPFCNPJPEDIDO),
                FormaCalcIcmsDeson = source.FORMACALCICMSDESON,
                DataInicialUso = source.DATAINICIALUSO,
                Ambiente = (TiposAmbiente)source.AMBIENTE,
                EmiteNFViaComponente = source.EMITENFVIACOMPONENTE == 1,
                EmiteNFAutomatico = source.EMITENFAUTOMATICO == 1
            };
        }

        /// <summary>
        /// Ativo comes from Helper.ToBoolean on HABILITAITEMGORJETA. The two product codes and the
        /// percentage limit are copied as stored, with no check that they are filled in when Ativo
        /// is true.
        /// </summary>
        public static GorjetaConfig MapConfigGorjeta(this CONFIGNFCE source)
        {
            return new GorjetaConfig {
                Ativo = Helper.ToBoolean(source.HABILITAITEMGORJETA),
                CodigoProdutoGorjeta = source.PRODUTOGORJETA,
                CodigoProdutoGorjetaExcedente = source.PRODUTOGORJETAEXCEDENTE,
                LimitePercentualGorjeta = source.LIMITEPERCENTUALGORJETA
            };
        }

        /// <summary>
        /// Maps one machine's local printing row. The three text flags use the same OpcoesSN.Sim
        /// comparison as the CONFIG readers, and the layout and printer values are copied
        /// unchanged.
        /// </summary>
        public static ImpressaoLocalConfig MapConfigImpressaoLocal(this CONFIGLOCAL source)
        {
            return new ImpressaoLocalConfig()
            {
                MaquinaID = source.MAQUINAID,
                ColunasImpressao = source.COLUNASIMPRESSAO,
                QuebraLinhaFinal = source.QUEBRALINHAFINAL,
                TamanhoFonte = source.TAMANHOFONTE,
                Fonte = source.FONTE,
                Impressora = source.IMPRESSORA,
                SomenteTexto = source.SOMENTETEXTO == OpcoesSN.Sim,
                UsarNovoCupom = source.USARNOVOCUPOM == OpcoesSN.Sim,
                AutoImprimeCozinha = source.AUTOIMPRIMIRCOZINHA == OpcoesSN.Sim
            };
        }
    }
}
