/*
 * Builds, for each table of a Firebird database, the list of SQL commands that empties it. Each
 * list is a delete, usually followed by a `set generator` that rewinds the table's id sequence.
 * Every method is static, takes no input and returns a new List of SqlCmd objects wrapping literal
 * SQL text. Nothing here opens a connection or executes anything, so running the commands,
 * choosing the order across tables and wrapping them in a transaction are left to whoever consumes
 * the lists. Within a list the order matters: a few methods first null columns that link rows to
 * other rows, then delete, then reset the generator.
 */
using Consumer.Abstractions.Data.Sql;
using CALVONO.Common.Data.Command.Sql;
using System.Collections.Generic;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{   
    /// <summary>
    /// Stateless holder of factory methods with no fields, so calls can be made in any order and
    /// any number of times, each returning its own new list. The class encodes no dependency
    /// between tables. A caller clearing related tables, such as orders and their items, must
    /// choose the sequence itself. Appending a command to one list affects only that method's
    /// output.
    /// </summary>
    public class ClearDbQuery
    {
        /// <summary>
        /// Pattern shared by most methods: delete every row, then set the generator to 1. In
        /// Firebird, SET GENERATOR fixes the generator's current value, so with a step of one the
        /// next value drawn is 2. Without the reset, new ids would carry on from the old high value
        /// even though the table is empty. The delete has no WHERE, so an already empty table
        /// simply yields zero affected rows.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCaixa()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CAIXA;"),
                new SqlCmd("set generator GEN_CAIXA_ID to 1;")
            };

        /// <summary>
        /// Same two-step shape as CreateLimparCaixa, applied to CAIXAOPERACAO and its own
        /// generator. Clearing CAIXA does not clear this table; each needs its own list.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCaixaOperacao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CAIXAOPERACAO;"),
                new SqlCmd("set generator GEN_CAIXAOPERACAO_ID to 1;")
            };

        /// <summary>
        /// Empties CAMPANHA and rewinds GEN_CAMPANHA_ID. The related CAMPANHACONTATO,
        /// CAMPANHAEXTRATO and item tables have their own methods below and are not touched here.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCampanha()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CAMPANHA;"),
                new SqlCmd("set generator GEN_CAMPANHA_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for CAMPANHACONTATO. The generator literal must match the database
        /// object exactly, since SET GENERATOR fails on an unknown name.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCampanhaContato()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CAMPANHACONTATO;"),
                new SqlCmd("set generator GEN_CAMPANHACONTATO_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for CAMPANHAEXTRATO, independent of the CAMPANHA list.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCampanhaExtrato()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CAMPANHAEXTRATO;"),
                new SqlCmd("set generator GEN_CAMPANHAEXTRATO_ID to 1;")
            };

        /// <summary>
        /// Only a delete, with no generator reset, so whatever key values CAMPANHAITENSCOMPRA rows
        /// carry are not rewound by this list.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCampanhaItemCompra()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CAMPANHAITENSCOMPRA;")
            };

        /// <summary>
        /// Delete-only, like the purchase-items list; the table name differs from the method name
        /// by the plural ITENS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCampanhaItemTroca()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CAMPANHAITENSTROCA;")
            };

        /// <summary>
        /// Delete plus a reset to 1 for the integration table of clients. The CONTATOS rows
        /// themselves are left to CreateLimparCliente.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparClienteIntegracao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CLIENTEINTEGRACAO;"),
                new SqlCmd("set generator GEN_CLIENTEINTEGRACAO_ID to 1;")
            };

        /// <summary>
        /// Clears COMBOITEM and rewinds its generator. The options in COMBOITEMOPCAO are cleared
        /// separately.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparComboItem()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from COMBOITEM;"),
                new SqlCmd("set generator GEN_COMBOITEM_ID to 1;")
            };

        /// <summary>
        /// Delete-only list for COMBOITEMOPCAO; no sequence is reset.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparComboItemOpcao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from COMBOITEMOPCAO;")
            };

        /// <summary>
        /// Method name is singular, table name plural (COMPLEMENTOS), and the generator follows the
        /// table name.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparComplemento()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from COMPLEMENTOS;"),
                new SqlCmd("set generator GEN_COMPLEMENTOS_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for CONFIGESTACAO. ESTACAO itself is cleared by CreateLimparEstacao.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparConfigEstacao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CONFIGESTACAO;"),
                new SqlCmd("set generator GEN_CONFIGESTACAO_ID to 1;")
            };

        /// <summary>
        /// Removes every CONFIGICMS row and resets its generator. CreateLimparProduto also updates
        /// this table, but only to null CODIGOPRODUTO; it leaves the rows in place.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparConfigIcms()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CONFIGICMS;"),
                new SqlCmd("set generator GEN_CONFIGICMS_ID to 1;")
            };

        /// <summary>
        /// Delete-only; CONFIGLOCAL has no generator reset in this list.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparConfigLocal()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CONFIGLOCAL;")
            };

        /// <summary>
        /// Current-account and payment rows point at each other through CODIGOPAGAMENTO and
        /// CODIGOCONTACORRENTE, so both links are nulled first. Neither delete then meets rows of
        /// the other table still referring to it. Rows with CODIGOCONTAESTORNADA set are deleted
        /// before the rest, so the full delete does not meet rows still pointing at another account
        /// row through that column. Both generators are reset at the end. Reordering the updates
        /// after the deletes would leave them with nothing to update.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPagamentoContaCorrente() 
            => new List<ISqlCmd>()
            {
                new SqlCmd("update CONTACORRENTE set CODIGOPAGAMENTO = null where CODIGOPAGAMENTO is not null;"),
                new SqlCmd("update PAGAMENTOS set CODIGOCONTACORRENTE = null where CODIGOCONTACORRENTE is not null;"),
                new SqlCmd("delete from CONTACORRENTE where CODIGOCONTAESTORNADA is not null;"),
                new SqlCmd("delete from CONTACORRENTE;"),                    
                new SqlCmd("delete from PAGAMENTOS;"),                      
                new SqlCmd("set generator GEN_CONTACORRENTE_ID to 1;"),   
                new SqlCmd("set generator GEN_PAGAMENTOS_ID to 1;")          
            };
        
        /// <summary>
        /// Plain delete and reset for CONTASBANCARIAS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparContaBancaria()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CONTASBANCARIAS;"),
                new SqlCmd("set generator GEN_CONTASBANCARIAS_ID to 1;")
            };

        /// <summary>
        /// Plain delete and reset for CONTASPAGAR, independent of the current-account and payment
        /// list.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparContaPagar()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CONTASPAGAR;"),
                new SqlCmd("set generator GEN_CONTASPAGAR_ID to 1;")
            };

        /// <summary>
        /// Deletes only CONTATOS rows whose TIPO is 'CF'. Contacts of any other type remain. No
        /// generator is reset, since the table is not emptied and surviving rows keep their ids.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCliente()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CONTATOS where TIPO = 'CF';")
            };

        /// <summary>
        /// Delete-only for CONTATOFUNCAO; CONTATOS rows are untouched.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparContatoFuncao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CONTATOFUNCAO;")
            };

        /// <summary>
        /// Delete-only for CONTATOTAG. The TAG rows it may name are cleared by CreateLimparTag.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparContatoTag()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CONTATOTAG;")
            };

        /// <summary>
        /// Delete then reset for COZINHAS, with the plural table name used in both commands.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCozinha()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from COZINHAS;"),
                new SqlCmd("set generator GEN_COZINHAS_ID to 1;")
            };

        /// <summary>
        /// Clears CUPOM and rewinds GEN_CUPOM_ID to 1, so with a step of one the next coupon id
        /// drawn is 2.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCupom()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CUPOM;"),
                new SqlCmd("set generator GEN_CUPOM_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for CUPOMAGENDA, a separate table from CUPOM.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCupomAgenda()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CUPOMAGENDA;"),
                new SqlCmd("set generator GEN_CUPOMAGENDA_ID to 1;")
            };

        /// <summary>
        /// Only a delete of the coupon product detail rows. CUPOM and its numbering are left to
        /// CreateLimparCupom.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparCupomProdutoDetalhe()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from CUPOMPRODUTODETALHE;")
            };

        /// <summary>
        /// Delete-only; DELIVERY keeps its sequence position, if it has one.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparDelivery()
            => new List<ISqlCmd>()
            {
               new SqlCmd("delete from DELIVERY;")
            };

        /// <summary>
        /// Delete then reset for DELIVERYHUBCONFIG.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparDeliveryHubConfig()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from DELIVERYHUBCONFIG;"),
                new SqlCmd("set generator GEN_DELIVERYHUBCONFIG_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for ENDERECO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparEndereco()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ENDERECO;"),
                new SqlCmd("set generator GEN_ENDERECO_ID to 1;")
            };

        /// <summary>
        /// Delete-only for ENTREGADOR; no generator is named.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparEntregador()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ENTREGADOR;")
            };

        /// <summary>
        /// Delete then reset for ESTACAO. Station configuration and NFC-e series per station have
        /// their own lists.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparEstacao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ESTACAO;"),
                new SqlCmd("set generator GEN_ESTACAO_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for ESTOQUE. Movements are cleared separately by the next method.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparEstoque()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ESTOQUE;"),
                new SqlCmd("set generator GEN_ESTOQUE_ID to 1;")
            };

        /// <summary>
        /// The generator name here is built as table name plus _CODIGO_GEN, not the GEN_..._ID form
        /// used elsewhere. Anyone editing it must use the exact name of the object in the database.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparEstoqueMovimentacao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ESTOQUEMOVIMENTACAO;"),
                new SqlCmd("set generator ESTOQUEMOVIMENTACAO_CODIGO_GEN to 1;")
            };

        /// <summary>
        /// Keeps label rows with CODIGO 1 and 2 and deletes the rest. The generator is set to 3, so
        /// with a step of one the next label id drawn is 4. If only rows 1 and 2 survive, the id 3
        /// is not reused.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparEtiqueta()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ETIQUETAS where CODIGO > 2;"),
                new SqlCmd("set generator GEN_ETIQUETAS_ID to 3;")
            };

        /// <summary>
        /// Delete-only for ETIQUETASCOMPLEMENTOS. This clears all rows, including any tied to the
        /// ETIQUETAS rows 1 and 2 kept by CreateLimparEtiqueta.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparEtiquetaComplemento()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ETIQUETASCOMPLEMENTOS;")
            };

        /// <summary>
        /// Delete-only for ETIQUETASOBSERVACOES, with the same all-rows scope as the complements
        /// table.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparEtiquetaObservacao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ETIQUETASOBSERVACOES;")
            };

        /// <summary>
        /// Delete then reset for EVENTONFCE. The NFCE rows are cleared by CreateLimparNfce.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparEventoNfce()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from EVENTONFCE;"),
                new SqlCmd("set generator GEN_EVENTONFCE_ID to 1;")
            };

        /// <summary>
        /// Delete-only for FDBSERVICE.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparFdbService()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from FDBSERVICE;")
            };

        /// <summary>
        /// Delete-only for FILAMENSAGEM; queued rows are removed without a sequence reset.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparFilaMensagem()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from FILAMENSAGEM;")
            };

        /// <summary>
        /// Delete-only for FORMAPAGAMENTOPRAZO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparFormaPagamentoPrazo()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from FORMAPAGAMENTOPRAZO;")
            };

        /// <summary>
        /// Delete then reset for FORNECEDORES.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparFornecedor()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from FORNECEDORES;"),
                new SqlCmd("set generator GEN_FORNECEDORES_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for GRUPOENTREGA. The per-order link table PEDIDOGRUPOENTREGA has its
        /// own list.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparGrupoEntrega()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from GRUPOENTREGA;"),
                new SqlCmd("set generator GEN_GRUPOENTREGA_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for HISTORICOATUALIZACAO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparHistoricoAtualizacao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from HISTORICOATUALIZACAO;"),
                new SqlCmd("set generator GEN_HISTORICOATUALIZACAO_ID to 1;")
            };

        /// <summary>
        /// The generator literal is not the table name with GEN_ and _ID around it, letter for
        /// letter. It must match the database object as written, or SET GENERATOR fails.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparHistoricoBackup()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from HISTORICOBACKUP;"),
                new SqlCmd("set generator GEN_HISTORICOBACKCUP_ID to 1;")
            };

        /// <summary>
        /// Delete-only for HISTORICOCHAMADAS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparHistoricoChamada()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from HISTORICOCHAMADAS;")
            };

        /// <summary>
        /// Delete then reset for HISTORICOPUSH.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparHistoricoPush()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from HISTORICOPUSH;"),
                new SqlCmd("set generator GEN_HISTORICOPUSH_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for HISTORICORESTAURACAO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparHistoricoRestauracao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from HISTORICORESTAURACAO;"),
                new SqlCmd("set generator GEN_HISTORICORESTAURACAO_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for HISTORICOSMS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparHistoricoSms()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from HISTORICOSMS;"),
                new SqlCmd("set generator GEN_HISTORICOSMS_ID to 1;")
            };

        /// <summary>
        /// Delete-only for IFOODPEDIDO. Its events and items are separate lists, and only the items
        /// list resets a generator.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparIfoodPedido()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from IFOODPEDIDO;")
            };

        /// <summary>
        /// Delete-only for IFOODPEDIDOEVENTO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparIfoodPedidoEvento()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from IFOODPEDIDOEVENTO;")
            };

        /// <summary>
        /// Delete then reset for IFOODPEDIDOITENS, the one iFood table here whose generator is
        /// rewound.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparIfoodPedidoItem()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from IFOODPEDIDOITENS;"),
                new SqlCmd("set generator GEN_IFOODPEDIDOITENS_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for ITEMPEDIDOFICHA.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparItemPedidoFicha()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ITEMPEDIDOFICHA;"),
                new SqlCmd("set generator GEN_ITEMPEDIDOFICHA_ID to 1;")
            };

        /// <summary>
        /// Delete-only for ITEMPEDIDOFISCAL.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparItemPedidoFiscal()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ITEMPEDIDOFISCAL;")
            };

        /// <summary>
        /// Delete-only for ITEMPEDIDOPROMOCAO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparItemPedidoPromocao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ITEMPEDIDOPROMOCAO;")
            };

        /// <summary>
        /// Delete then reset for ITEMPEDIDOTRANSF.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparItemPedidoTransf()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ITEMPEDIDOTRANSF;"),
                new SqlCmd("set generator GEN_ITEMPEDIDOTRANSF_ID to 1;")
            };

        /// <summary>
        /// Delete-only for ITEMPEDIDOWIZARDOPCAO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparItemPedidoWizardOpcao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ITEMPEDIDOWIZARDOPCAO;")
            };

        /// <summary>
        /// Order items refer to other items through CODIGOPAI and CODIGOITEMORIGEM. Both columns
        /// are nulled across the table before the delete, so no remaining row still points at one
        /// being removed. Only then is GEN_ITENSPEDIDO_ID set back to 1.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparItemPedido()
            => new List<ISqlCmd>()
            {
                new SqlCmd("update ITENSPEDIDO set CODIGOPAI = null where CODIGOPAI is not null"),
                new SqlCmd("update ITENSPEDIDO set CODIGOITEMORIGEM = null where CODIGOITEMORIGEM is not null"),
                new SqlCmd("delete from ITENSPEDIDO;"),
                new SqlCmd("set generator GEN_ITENSPEDIDO_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for LOG.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparLog()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from LOG;"),
                new SqlCmd("set generator GEN_LOG_ID to 1;")
            };

        /// <summary>
        /// Delete-only for LOGALTERACAO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparLogAlteracao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from LOGALTERACAO;")
            };

        /// <summary>
        /// Delete-only for MELDANIAPEDIDO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparMeldaNiaPedido()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from MELDANIAPEDIDO;")
            };

        /// <summary>
        /// Delete-only for MESACOMANDABLOQUEADA.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparMesaComandaBloqueada()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from MESACOMANDABLOQUEADA;")
            };

        /// <summary>
        /// Delete then reset for NFCE. Its events, series per station and cancelled numbers live in
        /// other tables with their own lists.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfce()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFCE;"),
                new SqlCmd("set generator GEN_NFCE_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for NFINUTILIZADA.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNFInutilizada()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFINUTILIZADA;"),
                new SqlCmd("set generator GEN_NFINUTILIZADA_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for NFE.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfe()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFE;"),
                new SqlCmd("set generator GEN_NFE_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for NFESERIE, a different table from NFSERIE in the next method.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfeSerie()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFESERIE;"),
                new SqlCmd("set generator GEN_NFESERIE_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for NFSERIE.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfSerie()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFSERIE;"),
                new SqlCmd("set generator GEN_NFSERIE_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for NFESOLICITACAO; its history table is cleared by the next method.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfeSolicitacao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFESOLICITACAO;"),
                new SqlCmd("set generator GEN_NFESOLICITACAO_ID to 1;")
            };

        /// <summary>
        /// The table name is abbreviated to NFESOLICITACAOHIST, and the generator follows that
        /// short form.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfeSolicitacaoHistorico()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFESOLICITACAOHIST;"),
                new SqlCmd("set generator GEN_NFESOLICITACAOHIST_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for NFINFO. The recipient and intermediary tables that follow are
        /// delete-only.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfInfo()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFINFO;"),
                new SqlCmd("set generator GEN_NFINFO_ID to 1;")
            };

        /// <summary>
        /// Delete-only for NFINFODEST.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfInfoDestinatario()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFINFODEST;")
            };

        /// <summary>
        /// Delete-only for NFINFOINTERMED.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfInfoIntermed()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFINFOINTERMED;")
            };

        /// <summary>
        /// Delete then reset for NFITEM. The per-item COFINS, ICMS and PIS tables are delete-only
        /// lists below.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfItem()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFITEM;"),
                new SqlCmd("set generator GEN_NFITEM_ID to 1;")
            };

        /// <summary>
        /// Delete-only for NFITEMCOFINS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfItemCofins()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFITEMCOFINS;")
            };

        /// <summary>
        /// Delete-only for NFITEMICMS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfItemIcms()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFITEMICMS;")
            };

        /// <summary>
        /// Delete-only for NFITEMPIS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfItemPis()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFITEMPIS;")
            };

        /// <summary>
        /// Delete then reset for NFPAGAMENTO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfPagamento()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFPAGAMENTO;"),
                new SqlCmd("set generator GEN_NFPAGAMENTO_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for NFREFERENCIA.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNfReferencia()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NFREFERENCIA;"),
                new SqlCmd("set generator GEN_NFREFERENCIA_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for NOTIFICACAO; read receipts are cleared separately.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNotificacao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NOTIFICACAO;"),
                new SqlCmd("set generator GEN_NOTIFICACAO_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for NOTIFICACAOLEITURA.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparNotificacaoLeitura()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from NOTIFICACAOLEITURA;"),
                new SqlCmd("set generator GEN_NOTIFICACAOLEITURA_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for OBSERVACOES.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparObservacao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from OBSERVACOES;"),
                new SqlCmd("set generator GEN_OBSERVACOES_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for ORDERINTEGRATION. Its cancellation, events, fault item, JSON and
        /// local link tables each have their own list.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparOrderIntegration()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ORDERINTEGRATION;"),
                new SqlCmd("set generator GEN_ORDERINTEGRATION_ID to 1;")
            };

        /// <summary>
        /// Delete-only for ORDERINTEGRATIONCANCELLATION.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparOrderIntegrationCancellation()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ORDERINTEGRATIONCANCELLATION;")
            };

        /// <summary>
        /// Delete then reset for ORDERINTEGRATIONEVENTS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparOrderIntegrationEvents()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ORDERINTEGRATIONEVENTS;"),
                new SqlCmd("set generator GEN_ORDERINTEGRATIONEVENTS_ID to 1;")
            };

        /// <summary>
        /// The generator name is a shortened form (ORDINTEGRATIONFLTITEM) rather than the full
        /// table name. A search for the table name alone will not find it.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparOrderIntegrationFaultItem()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ORDERINTEGRATIONFAULTITEM;"),
                new SqlCmd("set generator GEN_ORDINTEGRATIONFLTITEM_ID to 1;")
            };

        /// <summary>
        /// Delete-only for ORDERINTEGRATIONJSON.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparOrderIntegrationJson()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ORDERINTEGRATIONJSON;")
            };

        /// <summary>
        /// Delete-only for ORDERINTEGRATIONLOCALLINK.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparOrderIntegrationLocalLink()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ORDERINTEGRATIONLOCALLINK;")
            };

        /// <summary>
        /// Delete then reset for ORDERSHIPPING.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparOrderShipping()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from ORDERSHIPPING;"),
                new SqlCmd("set generator GEN_ORDERSHIPPING_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for PAGAMENTOPARCIAL, separate from the PAGAMENTOS table cleared in
        /// CreateLimparPagamentoContaCorrente.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPagamentoParcial()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PAGAMENTOPARCIAL;"),
                new SqlCmd("set generator GEN_PAGAMENTOPARCIAL_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for PAGAMENTOSPREVISTOS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPagamentoPrevisto()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PAGAMENTOSPREVISTOS;"),
                new SqlCmd("set generator GEN_PAGAMENTOSPREVISTOS_ID to 1;")
            };

        /// <summary>
        /// Delete-only for PEDIDOCARDAPIO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPedidoCardapio()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PEDIDOCARDAPIO;")
            };

        /// <summary>
        /// Delete-only for PEDIDOGRUPOENTREGA.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPedidoGrupoEntrega()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PEDIDOGRUPOENTREGA;")
            };

        /// <summary>
        /// Delete then reset for PEDIDOIMPRESSAO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPedidoImpressao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PEDIDOIMPRESSAO;"),
                new SqlCmd("set generator GEN_PEDIDOIMPRESSAO_ID to 1;")
            };

        /// <summary>
        /// Delete-only for PEDIDOMESAS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPedidoMesa()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PEDIDOMESAS;")
            };

        /// <summary>
        /// Delete then reset for PEDIDOS. Item rows in ITENSPEDIDO are cleared only by
        /// CreateLimparItemPedido.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPedido()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PEDIDOS;"),
                new SqlCmd("set generator GEN_PEDIDOS_ID to 1;")
            };

        /// <summary>
        /// Uses an update, not a delete: every PEDIDOSENHA row stays, and only NUMEROATUAL is set
        /// to null on all of them. No generator is involved.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPedidoSenha()
            => new List<ISqlCmd>()
            {
                new SqlCmd("update PEDIDOSENHA set NUMEROATUAL = null;")
            };

        /// <summary>
        /// Delete then reset for POS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPos()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from POS;"),
                new SqlCmd("set generator GEN_POS_ID to 1;")
            };

        /// <summary>
        /// The generator name abbreviates PRODUTO to PRD and drops one letter group, so it differs
        /// from the table name PRODUTOCOMPLEMENTOETIQUETA.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparProdutoComplementoEtiqueta()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PRODUTOCOMPLEMENTOETIQUETA;"),
                new SqlCmd("set generator GEN_PRDCOMPLEMENTOETIQUETA_ID to 1;")
            };

        /// <summary>
        /// Keeps product detail rows with CODIGO 1 and 2, deletes the rest, and sets the generator
        /// to 3, so with a step of one the next id drawn is 4. This mirrors CreateLimparEtiqueta
        /// and CreateLimparProduto.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparProdutoDetalhe()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PRODUTODETALHE where CODIGO > 2;"),
                new SqlCmd("set generator GEN_PRODUTODETALHE_ID to 3;")
            };

        /// <summary>
        /// The generator is named with the short PRODDET form, not the full
        /// PRODUTODETALHECOMPLEMENTO table name.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparProdutoDetalheComplemento()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PRODUTODETALHECOMPLEMENTO;"),
                new SqlCmd("set generator GEN_PRODDETCOMPLEMENTO_ID to 1;")
            };

        /// <summary>
        /// Delete-only for PRODUTODETALHEWIZARD.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparProdutoDetalheWizard()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PRODUTODETALHEWIZARD;")
            };

        /// <summary>
        /// Delete then reset for PRODUTOFICHA.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparProdutoFicha()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PRODUTOFICHA;"),
                new SqlCmd("set generator GEN_PRODUTOFICHA_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for PRODUTONFRECLAS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparProdutoNfReclas()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PRODUTONFRECLAS;"),
                new SqlCmd("set generator GEN_PRODUTONFRECLAS_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for PRODUTOPERSONALIZADO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparProdutoPersonalizado()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PRODUTOPERSONALIZADO;"),
                new SqlCmd("set generator GEN_PRODUTOPERSONALIZADO_ID to 1;")
            };

        /// <summary>
        /// First clears CODIGOPRODUTO on every CONFIGICMS row, including rows that named products 1
        /// or 2, which are kept. It then deletes products with CODIGO above 2 and sets the
        /// generator to 3, so the next id drawn with a step of one is 4.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparProduto()
            => new List<ISqlCmd>()
            {
                new SqlCmd("update CONFIGICMS set CODIGOPRODUTO = null where CODIGOPRODUTO is not null;"),
                new SqlCmd("delete from PRODUTOS where CODIGO > 2;"),
                new SqlCmd("set generator GEN_PRODUTOS_ID to 3;")
            };

        /// <summary>
        /// Delete-only for PRODUTOSPRECOS, with no reset.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparProdutoPreco()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PRODUTOSPRECOS;")
            };

        /// <summary>
        /// PRODUTOSTAMANHOS is a different table from PRODUTOTAMANHO in the next method. This list
        /// only deletes rows.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparProdutoTamanhos()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PRODUTOSTAMANHOS;")
            };

        /// <summary>
        /// Delete then reset for PRODUTOTAMANHO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparProdutoTamanho()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PRODUTOTAMANHO;"),
                new SqlCmd("set generator GEN_PRODUTOTAMANHO_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for PROMOCAO. Its agenda and product detail links are cleared by the
        /// next two methods.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPromocao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PROMOCAO;"),
                new SqlCmd("set generator GEN_PROMOCAO_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for PROMOCAOAGENDA.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPromocaoAgenda()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PROMOCAOAGENDA;"),
                new SqlCmd("set generator GEN_PROMOCAOAGENDA_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for PROMOCAOPRODUTODETALHE. It removes all links, whereas
        /// CreateLimparProdutoDetalhe keeps detail rows 1 and 2.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparPromocaoProdutoDetalhe()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from PROMOCAOPRODUTODETALHE;"),
                new SqlCmd("set generator GEN_PROMOCAOPRODUTODETALHE_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for SERIEPORESTACAONFCE.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparSerieEstacaoNfce()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from SERIEPORESTACAONFCE;"),
                new SqlCmd("set generator GEN_SERIEPORESTACAONFCE_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for SINCRONIZACAOBACKUP.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparSincronizacaoBackup()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from SINCRONIZACAOBACKUP;"),
                new SqlCmd("set generator GEN_SINCRONIZACAOBACKUP_ID to 1;")
            };

        /// <summary>
        /// Delete-only for SITUACAOBACKUP.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparSituacaoBackup()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from SITUACAOBACKUP;")
            };

        /// <summary>
        /// Delete then reset for SOLICEMICUPOMFISCAL; its history has the next list.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparSolicEmiCupomFiscal()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from SOLICEMICUPOMFISCAL;"),
                new SqlCmd("set generator GEN_SOLICEMICUPOMFISCAL_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for SOLICEMICUPOMFISCALHIST.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparSolicEmiCupomFiscalHist()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from SOLICEMICUPOMFISCALHIST;"),
                new SqlCmd("set generator GEN_SOLICEMICUPOMFISCALHIST_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for SOLICITACAOPAGAMENTO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparSolicitacaoPagamento()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from SOLICITACAOPAGAMENTO;"),
                new SqlCmd("set generator GEN_SOLICITACAOPAGAMENTO_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for SOLICNFINFO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparSolicNfInfo()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from SOLICNFINFO;"),
                new SqlCmd("set generator GEN_SOLICNFINFO_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for SOLICNFINFOHIST.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparSolicNfInfoHist()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from SOLICNFINFOHIST;"),
                new SqlCmd("set generator GEN_SOLICNFINFOHIST_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for SOLICPAGAMENTOFISCAL.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparSolicPagamentoFiscal()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from SOLICPAGAMENTOFISCAL;"),
                new SqlCmd("set generator GEN_SOLICPAGAMENTOFISCAL_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for TAG. CONTATOTAG rows are cleared only by CreateLimparContatoTag.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparTag()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from TAG;"),
                new SqlCmd("set generator GEN_TAG_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for TAXAENTREGA; the per-CEP and polygon tables follow.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparTaxaEntrega()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from TAXAENTREGA;"),
                new SqlCmd("set generator GEN_TAXAENTREGA_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for TAXAENTREGACEP.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparTaxaEntregaCep()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from TAXAENTREGACEP;"),
                new SqlCmd("set generator GEN_TAXAENTREGACEP_ID to 1;")
            };

        /// <summary>
        /// Delete-only for TAXAENTREGAPOLIGONO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparTaxaEntregaPoligono()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from TAXAENTREGAPOLIGONO;")
            };

        /// <summary>
        /// Delete then reset for TEFCONFIG.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparTefConfig()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from TEFCONFIG;"),
                new SqlCmd("set generator GEN_TEFCONFIG_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for TEFTRANPAYGO.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparTefTranPayGo()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from TEFTRANPAYGO;"),
                new SqlCmd("set generator GEN_TEFTRANPAYGO_ID to 1;")
            };

        /// <summary>
        /// Unlike PRODUTOS or ETIQUETAS, no user row is kept: the delete has no WHERE, and the
        /// generator goes back to 1.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparUsuario()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from USUARIOS;"),
                new SqlCmd("set generator GEN_USUARIOS_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for WIZARD. Options and questions are separate tables with their own
        /// lists.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparWizard()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from WIZARD;"),
                new SqlCmd("set generator GEN_WIZARD_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for WIZARDOPCOES.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparWizardOpcao()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from WIZARDOPCOES;"),
                new SqlCmd("set generator GEN_WIZARDOPCOES_ID to 1;")
            };

        /// <summary>
        /// Delete then reset for WIZARDPERGUNTAS.
        /// </summary>
        public static IEnumerable<ISqlCmd> CreateLimparWizardPergunta()
            => new List<ISqlCmd>()
            {
                new SqlCmd("delete from WIZARDPERGUNTAS;"),
                new SqlCmd("set generator GEN_WIZARDPERGUNTAS_ID to 1;")
            };
    }
}
