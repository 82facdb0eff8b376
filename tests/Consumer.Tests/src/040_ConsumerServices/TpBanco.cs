using System;
using System.Collections.Generic;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using FirebirdSql.Data.FirebirdClient;

namespace Consumer.Tests.Servicos
{
    /// <summary>SQL parametrizado num banco de teste (o dos serviços e o do web app).</summary>
    internal class TpBanco
    {
        private readonly string conexao;

        public TpBanco(string conexao) => this.conexao = conexao;

        public object Ler(string sql, params object[] valores)
        {
            using (var con = new FbConnection(conexao))
            {
                con.Open();
                using (var cmd = new FbCommand(sql, con))
                {
                    for (int i = 0; i < valores.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                    var r = cmd.ExecuteScalar();
                    return r is DBNull ? null : r;
                }
            }
        }

        /// <summary>
        /// As linhas únicas de CONFIG (com o emitente fiscal), CONFIGNFCE (NFC-e em homologação, Simples Nacional, envio
        /// pelo serviço fiscal) e PEDIDOSENHA, as mesmas para todos os testes (quando o banco não as tem), e os parâmetros
        /// de CONFIGURACAO, criados pelo próprio serviço como na instalação; o Flyweight é recarregado.
        /// </summary>
        public void Configurar(Consumer.Services.ServiceFactory factory)
        {
            Consumer.Services.V20.ConfiguracaoFlyweight.Initialize(null, factory.DbSettings);
            if (Convert.ToInt32(Ler("select count(*) from CONFIG")) == 0)
                Ler("insert into CONFIG (CHAVE, TOKEN, CNPJ, IE, AGRUPARITENS, PASTABACKUP, PIZZAVALORMAIOR, USARMAPASDELIVERY, IMPRIMIRCODPRODCUPOMCOZINHA, REMOVERPEDIDOVAZIOAUTOMATICO, IGNORAPRIMEIRODIGITOICBOX, COBRARCOMPLEMENTOPARCIAL, NOMEPRODUTOPERSONALIZADO, ATIVARPRODUTOPERSONALIZADO, MENSAGEMCUPOM1, MENSAGEMCUPOM2, ATRIBUIRUSUARIONOVOPEDIDO, REMOVERCOMPLEMENTOSCUPOM, EXIBIRDOCUMENTOCUPOM, IMPRIMIRCONTAAOMARCARFECHAMENTO, IMPRIMIRCUPOMCANCELAMENTO, REIMPRESSAOMOBILE, REMOVEROBSERVACOESCUPOM, NOMEESTABELECIMENTO, MESAOUCOMANDA, NUMEROFICHAS, "
                    + "RAZAOSOCIAL, ENDERECO, NUMERO, COMPLEMENTO, BAIRRO, CEP, CIDADE, UF, CODIGOUF, CODIGOMUNICIPIO, TELEFONE) "
                    + "values ('', '', '12345678000190', '111111111111', 'N', '', 'N', 'N', 'N', 'N', 'N', 'N', '', 'N', '', '', 'S', 'N', 'N', 'N', 'N', 'N', 'N', 'Bar', 'M', 200, "
                    + "'Bar Fiscal Ltda', 'Rua A', '10', '', 'Centro', '01001000', 'Sao Paulo', 'SP', 35, 3550308, '1133334444')");
            if (Convert.ToInt32(Ler("select count(*) from CONFIGNFCE")) == 0)
                Ler("insert into CONFIGNFCE (CODIGO, UTILIZANFCE, AMBIENTE, REGIMETRIBUTARIO, MODELODOCUMENTOFISCAL, HABILITAITEMGORJETA, LIMITEPERCENTUALGORJETA, FUSOHORARIOAUTOMATICO, UTILIZANFE, AMBIENTENFE, CSCID, CSCTOKEN, EMITENFAUTOMATICO, EMITENFVIACOMPONENTE) "
                    + "values (1, 1, 2, 1, 1, 0, 10, 1, 0, 2, '1', 'CSC-TESTE', 0, 0)");
            if (Convert.ToInt32(Ler("select count(*) from PEDIDOSENHA")) == 0)
                Ler("insert into PEDIDOSENHA (CODIGO, NUMEROINICIAL, UTILIZAR) values (1, 1, 'N')");
            var criados = factory.CriarConfiguracaoService().CriarParametros();
            Xunit.Assert.True(criados.Success, criados.Message);
            Consumer.Services.V20.ConfiguracaoFlyweight.Refresh();
        }

        /// <summary>O CODIGO do RETURNING.</summary>
        public int Inserir(string sql, params object[] valores) => Convert.ToInt32(Ler(sql, valores));

        public int Produto(int etiqueta, string nome, decimal preco, string descontinuado = "N") =>
            Inserir("insert into PRODUTOS (COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, CODIGOETIQUETA, NOME, PRECOVENDA, ESTOQUEMINIMO, ESTOQUEATUAL, ESTOQUECONTROLADO, DESCONTINUADO, ITEMCOZINHA, ISENTOTAXASERVICO, UTILIZANFCE, USACONFIGICMS, PERSONALIZAVEL, ORDEM, CODIGOPRODUTOTIPO) "
                + "values ('S', 'S', 'N', @p0, @p1, @p2, 0, 0, 'N', @p3, 'N', 'N', 0, 0, false, 1, 1) returning CODIGO", etiqueta, nome, preco, descontinuado);

        public int Detalhe(int produto, decimal preco, DateTime? pausado = null) =>
            Inserir("insert into PRODUTODETALHE (CODIGOPRODUTO, PRECOVENDA, ESTOQUECONTROLADO, DATAINSERT, DATAPAUSADO, DESKTOP, COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, TOTEM) values (@p0, @p1, false, @p2, @p3, true, true, true, false, false) returning CODIGO",
                produto, preco, DateTime.Now, pausado);

        /// <summary>Um produto com nome "TP-..." e o seu detalhe único; devolve o código do detalhe.</summary>
        public int ProdutoComDetalhe(int etiqueta, string nome, decimal preco, DateTime? pausado = null) =>
            Detalhe(Produto(etiqueta, nome, preco), preco, pausado);
    }

    /// <summary>Logger dos serviços nos testes: guarda os erros para as mensagens das asserções.</summary>
    internal class LogTeste : ILogger
    {
        public readonly List<string> Erros = new List<string>();
        public void WriteLog(EntryStatus status, string source, string message, Exception exception, string user)
        {
            if (status == EntryStatus.Error) Erros.Add(message + " " + exception);
        }
    }
}
