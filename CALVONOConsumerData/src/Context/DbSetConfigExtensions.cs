using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Data.Enumeradores;

namespace CALVONO.Consumer.Data.Context
{
    public static class DbSetConfigExtensions
    {
        /// <summary>
        /// Números das mesas/comandas: de 1 a CONFIG.NUMEROFICHAS mais os pedidos abertos acima
        /// disso, fora os bloqueados.
        /// </summary>
        public static List<int> ListarMesasOuComandas(this DbSet<CONFIG> config, DbSet<PEDIDOS> pedidos, DbSet<MESACOMANDABLOQUEADA> bloqueadas)
        {
            int quantidade = config.Select(c => c.NUMEROFICHAS).FirstOrDefault() ?? 0;
            var abertos = pedidos.Where(p => p.DATAFECHAMENTO == null && p.DATADELETE == null && p.NUMERO > quantidade)
                .Select(p => p.NUMERO.Value).ToList();
            var bloqueados = bloqueadas.Select(b => b.NUMERO).ToList();

            return Enumerable.Range(1, quantidade).Concat(abertos).Except(bloqueados).Distinct().OrderBy(n => n).ToList();
        }

        public static APPDELIVERYCONFIG PesquisarPorMaquinaId(this DbSet<APPDELIVERYCONFIG> configs, string maquinaId)
            => configs.FirstOrDefault(c => c.MAQUINAID == maquinaId && c.DATADELETE == null);

        /// <summary>
        /// Se o usuário ativo tem a permissão: o administrador tem todas; os demais, as de ACESSO.
        /// </summary>
        public static bool VerificaPermissao(this DbSet<ACESSO> acessos, int codUsuario, Permissoes permissao, ConsumerContext db)
        {
            var usuario = db.USUARIOS.Find(codUsuario);
            if (usuario == null || usuario.ATIVO == "N")
                return false;
            if (usuario.TIPO == "Administrador")
                return true;

            int codPermissao = (int)permissao;
            return acessos.Any(a => a.USUARIO == codUsuario && a.PERMISSAO == codPermissao);
        }
    }
}
