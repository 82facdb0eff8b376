/*
 * Reads order item aggregates: a count with the summed total into ResumoItens, or the summed total
 * alone as a nullable decimal.
 */
using Consumer.ServiceAbstractions.RepositoriesCmd.PedidoItem;
using System.Data;
using CALVONO.Common;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class PedidoItemMap
    {
        public static ResumoItens MapToResumoItens(IDataReader reader)
        {
            // Unlike MapToSomaTotal, SOMATOTAL here goes to Helper.ToDecimal with no null path.
            var info = new ResumoItens
            {
                Quantidade = Helper.ToInt32(reader["QUANTIDADE"]),
                SomaValorTotal = Helper.ToDecimal(reader["SOMATOTAL"])
            };

            return info;
        }

        /// <summary>
        /// Null when SOMATOTAL is DBNull, as the sum over no rows yields.
        /// </summary>
        public static decimal? MapToSomaTotal(IDataReader reader)
        {
            return Helper.ToDecimalOrNull(reader["SOMATOTAL"]);
        }
    }
}
