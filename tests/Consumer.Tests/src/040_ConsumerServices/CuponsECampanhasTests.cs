/*
 * Exercises the discount coupon and CRM campaign services built by ServiceFactory against the
 * shared test database, reading rows back with TpBanco to check what was stored. Each test creates
 * its own coupon or campaign and finds it again by the code the save returned, since rows from
 * other tests may already be in the tables.
 */
using System;
using Consumer.ServiceAbstractions.Services.Crm.Campanhas;
using Consumer.ServiceAbstractions.Services.Crm.CanalEnvio;
using Consumer.ServiceAbstractions.Services.Crm.Segmentos;
using Consumer.ServiceAbstractions.Services.Crm.StatusCampanha;
using Consumer.ServiceAbstractions.Services.Crm.TipoCampanha;
using Consumer.ServiceAbstractions.Services.Financas.CupomModels;
using Consumer.Services;
using Consumer.Tests.Data;
using Xunit;

namespace Consumer.Tests.Servicos
{
    // Cupons de desconto (V20 CupomService) e campanhas de CRM (CrmCampanhaService) pelo ServiceFactory.
    [Collection("ConsumerDb")]
    public class CuponsECampanhasTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own factory and TpBanco on
        /// the fixture's connection string.
        /// </summary>
        private readonly ServiceFactory factory;
        private readonly TpBanco banco;

        public CuponsECampanhasTests(ConsumerDbFixture fixture)
        {
            factory = new ServiceFactory(null, fixture.ConnectionString);
            banco = new TpBanco(fixture.ConnectionString);
        }

        // Salvar grava o CUPOM (com o tipo de aplicação); ValidarNome diz se outro cupom da origem já tem o nome.
        [Fact]
        public void CupomSalvoOcupaONomeNaSuaOrigem()
        {
            // Eight hex characters of a GUID keep the name unique across runs against the same
            // database.
            var nome = "TP-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var cupons = factory.CriarCupomService(null);
            var salvo = cupons.Salvar(new CupomModel
            {
                Nome = nome, Origem = "MeldaNia", Ativo = true, DescontoTipo = "Valor", DescontoValor = 10m, AplicacaoTipo = "1",
                ValidadeInicio = DateTime.Today, ValidadeFim = DateTime.Today.AddDays(30), DataInsert = DateTime.Now
            });

            Assert.True(salvo.Success, salvo.Message);
            // The row is looked up by both the returned code and the name, so a match shows the
            // save used that code.
            Assert.Equal("1", banco.Ler("select APLICACAOTIPO from CUPOM where CODIGO = @p0 and NOME = @p1", salvo.Model.Codigo, nome));
            // ValidarNome returns true when another coupon of the origin already has the name. A
            // new coupon (code 0) clashes, but the saved coupon itself does not, nor does another
            // name or another origin.
            Assert.True(cupons.ValidarNome(0, nome, "MeldaNia").Model);
            Assert.False(cupons.ValidarNome(salvo.Model.Codigo, nome, "MeldaNia").Model);
            Assert.False(cupons.ValidarNome(0, nome + "X", "MeldaNia").Model);
            Assert.False(cupons.ValidarNome(0, nome, "Consumer").Model);
        }

        // Listar (ativas) e ListarTodasCampanhas trazem a campanha salva com os nomes do canal, segmento, tipo e status.
        [Fact]
        public void CampanhaSalvaApareceNasListasComOsNomesDasTabelasDeApoio()
        {
            var crm = factory.CriarCrmCampanhaService(null);
            var salva = crm.Salvar(new CampanhaDto
            {
                Nome = "TP-Volte", Mensagem = "Sentimos sua falta", CodigoCanalEnvio = (short)CanaisEnvio.WhatsApp,
                CodigoSegmento = (short)CrmSegmentos.ClientesInativos, CodigoTipoCampanha = (short)TiposCampanha.Reativacao,
                CodigoStatusCampanha = (short)CampanhaStatus.Ativa
            });
            Assert.True(salva.Success, salva.Message);

            // The filter must match exactly one listed campaign, the one whose code equals the
            // Model returned by Salvar.
            var campanha = Assert.Single(crm.Listar().Model, c => c.Codigo == salva.Model);
            Assert.Equal(new[] { "WhatsApp", "Clientes Inativos", "Reativação", "Ativa" },
                new[] { campanha.NomeCanalEnvio, campanha.NomeSegmento, campanha.NomeTipoCampanha, campanha.NomeStatusCampanha });
            Assert.Contains(crm.ListarTodasCampanhas().Model, c => c.Codigo == salva.Model);
        }

        // ConcluirEnviadas conclui a campanha ativa cujos clientes foram todos enviados ou retirados (InativarCliente).
        [Fact]
        public void CampanhaComClientesEnviadosOuRetiradosEConcluida()
        {
            var crm = factory.CriarCrmCampanhaService(null);
            var salva = crm.Salvar(new CampanhaDto
            {
                Nome = "TP-Concluir", Mensagem = "Volte logo", CodigoCanalEnvio = (short)CanaisEnvio.WhatsApp,
                CodigoSegmento = (short)CrmSegmentos.ClientesInativos, CodigoTipoCampanha = (short)TiposCampanha.Reativacao,
                CodigoStatusCampanha = (short)CampanhaStatus.Ativa
            });
            Assert.True(salva.Success, salva.Message);
            // Customer 1 has ENVIADOEM set, so it counts as sent.
            banco.Inserir("insert into CRMCAMPANHACLIENTE (CODIGOCLIENTE, CODIGOCRMCAMPANHA, ENVIADOEM) values (1, @p0, @p1) returning CODIGO", salva.Model, DateTime.Now);
            // Customer 2 has no send date; its returned CODIGO is passed to InativarCliente to
            // retire it.
            var retirado = banco.Inserir("insert into CRMCAMPANHACLIENTE (CODIGOCLIENTE, CODIGOCRMCAMPANHA) values (2, @p0) returning CODIGO", salva.Model);
            Assert.True(crm.InativarCliente(retirado, new InativacaoParam()).Success);

            // Only the Reativacao type is passed, which covers the campaign saved here.
            var concluir = crm.ConcluirEnviadas(new[] { TiposCampanha.Reativacao });

            Assert.True(concluir.Success, concluir.Message);
            // The status column is read as an integer and compared with Concluida.
            Assert.Equal((int)CampanhaStatus.Concluida, Convert.ToInt32(banco.Ler("select CODIGOCRMSTATUSCAMPANHA from CRMCAMPANHA where CODIGO = @p0", salva.Model)));
        }
    }
}
