using System;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de TaxaEntregaPoligono </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdTaxaEntregaPoligonoDto
    {
        #region Código Classe

        public int CodigoTaxaEntrega { get; set; }
        /// <summary>
        /// Vertices are joined in Ordem order, so changing it changes the shape of the area.
        /// </summary>
        public int Ordem { get; set; }
        /// <summary>
        /// Uses double, while delivery addresses use decimal coordinates.
        /// </summary>
        public double Lat { get; set; }
        public double Lon { get; set; }

        #endregion Código Classe
    }
}
