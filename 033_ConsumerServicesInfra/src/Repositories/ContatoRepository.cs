using Consumer.Abstractions.Data.Enumerators.Paging;
using Consumer.ServiceAbstractions.Commom;
using Consumer.ServiceAbstractions.Repositories;
using Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Repositories
{
    /// <summary>
    /// Repository for CONTATOS, which holds both staff (AtendenteAdministrador) and customers
    /// (ClienteFornecedor), told apart by TIPO.
    /// </summary>
    public class ContatoRepository : EFCrudRepository<CONTATOS, System.Int32, ConsumerContext>, IContatoRepository
    {
        public ContatoRepository(ConsumerContext context) : base(context)
        {
            // A CODIGO of zero marks a record not yet saved.
            NewCondition = r => r.CODIGO == 0;
        }

        protected override Expression<Func<CONTATOS, bool>> GetExpression(Int32 id)
        {
            return r => r.CODIGO == id;
        }

        public CONTATOS SelecionarPorPedido(Int32 codPedido)
        {
            // Returns null when no order has this code, the same as when the order has no linked
            // contact.
            var cliente = Db.PEDIDOS
                            .Where(r => r.CODIGO == codPedido)
                            .Select(r => r.CONTATOS).FirstOrDefault();

            return cliente;
        }

        public CONTATOS SelecionarColaborador(Int32 codigo, Boolean apenasAtivos, Int32? codFuncao)
        {
            // Soft-deleted staff are always excluded, whatever apenasAtivos says.
            Expression<Func<CONTATOS, Boolean>> sc = r => r.CODIGO == codigo && r.TIPO == TiposContatos.AtendenteAdministrador && r.DATADELETE == null;
            if (apenasAtivos)
                sc = sc.And(r => r.USUARIOS.Count() == 0 || r.USUARIOS.All(u => u.ATIVO == "S"));
            if (codFuncao.HasValue)
                sc = sc.And(r => r.CONTATOFUNCAO.Any(a => a.CODIGOFUNCAO == codFuncao.Value));

            return dbSet.AsNoTracking().Where(sc).FirstOrDefault();
        }

        public CONTATOS SelecionarCliente(Int32 codigo, Boolean apenasAtivos)
        {
            // For customers, apenasAtivos only filters on DATADELETE, with no user check.
            Expression<Func<CONTATOS, Boolean>> sc = r => r.CODIGO == codigo && r.TIPO == TiposContatos.ClienteFornecedor;
            if (apenasAtivos)
                sc = sc.And(r => r.DATADELETE == null);

            return dbSet.AsNoTracking().Where(sc).FirstOrDefault();
        }

        public IEnumerable<CONTATOS> ListarColaboradores(Boolean apenasAtivos, Int32? codFuncao = null)
        {
            Expression<Func<CONTATOS, Boolean>> sc = r => r.TIPO == TiposContatos.AtendenteAdministrador && r.DATADELETE == null;
            if (apenasAtivos)
                sc = sc.And(r => r.USUARIOS.Count() == 0 || r.USUARIOS.All(u => u.ATIVO == "S"));
            if (codFuncao.HasValue)
                sc = sc.And(r => r.CONTATOFUNCAO.Any(a => a.CODIGOFUNCAO == codFuncao.Value));

            // Sorted by NOME so callers get a stable list.
            var query = dbSet.AsNoTracking().Where(sc).OrderBy(r => r.NOME);

            return query.ToList();
        }

        public IEnumerable<CONTATOS> ListarClientesPorTelefone(String fone)
        {
            // Exact match on any of the three phone fields; no normalisation, so formatting must
            // match the stored value.
            Expression<Func<CONTATOS, Boolean>> sc = r => r.TIPO == TiposContatos.ClienteFornecedor && r.DATADELETE == null && (r.FONEPRINCIPAL == fone || r.FONECELULAR == fone || r.FONERECADOS == fone);

            var query = dbSet.AsNoTracking().Where(sc);

            return query.ToList();
        }

        public IEnumerable<ClienteSearchView> ListarClientesDelivery(DateTime? dataRef)
        {
            // One row per customer and address, with a null address for a customer that has none.
            // Without dataRef only live customers and addresses; with it, every row inserted,
            // changed or deleted since then, deleted ones included so a cached list can drop them.
            var query = from c in dbSet.AsNoTracking()
                        from e in c.ENDERECOS.DefaultIfEmpty()
                        where c.TIPO == TiposContatos.ClienteFornecedor
                        select new { c, e };

            if (dataRef.HasValue)
                query = query.Where(r => r.c.DATAINSERT >= dataRef || r.c.DATADELETE >= dataRef
                    || r.e.DATAINSERT >= dataRef || r.e.DATAUPDATE >= dataRef || r.e.DATADELETE >= dataRef);
            else
                query = query.Where(r => r.c.DATADELETE == null && r.e.DATADELETE == null);

            return query.OrderBy(r => r.c.NOME)
                        .Select(r => new ClienteSearchView()
                        {
                            Codigo = r.c.CODIGO,
                            CodigoEndereco = (int?)r.e.CODIGO,
                            Nome = r.c.NOME,
                            FonePrincipal = r.c.FONEPRINCIPAL ?? "",
                            FoneRecados = r.c.FONERECADOS ?? "",
                            FoneCelular = r.c.FONECELULAR ?? "",
                            CPFouCNPJ = r.c.CNPJOUCPF,
                            Email = r.c.EMAIL ?? "",
                            DescricaoEndereco = r.e.DESCRICAO,
                            Endereco = r.e.LOGRADOURO ?? "",
                            Numero = r.e.NUMERO,
                            EnderecoPrincipal = (bool?)r.e.PRINCIPAL ?? false,
                            DataDeleteEndereco = r.e.DATADELETE,
                            DataDeleteContato = r.c.DATADELETE
                        })
                        .ToList();
        }

    }
}
