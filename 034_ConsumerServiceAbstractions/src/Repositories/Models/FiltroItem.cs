/*
 * Carries the options for an item query. Two flags start as true: only active items, and skip
 * service items. The overloads set the first two or three flags and leave IgnorarItensServico at
 * its default, so a service-item change needs the property set directly.
 */
namespace Consumer.ServiceAbstractions.Repositories.Models
{
    public class FiltroItem : IRastreamento
    {
        #region PROPRIEDADES

        /// <summary>
        /// Defaults to true, so a filter built with no arguments returns only active items.
        /// </summary>
        public bool ApenasAtivos { get; set; } = true;

        public bool ApenasPrincipal { get; set; }

        public bool ManterVinculo { get; set; }

        /// <summary>
        /// Stays true under every constructor, since none of them sets it.
        /// </summary>
        public bool IgnorarItensServico { get; set; } = true;
        #endregion

        #region CONSTRUTOR

        public FiltroItem()
        {
        }

        /// <summary>
        /// Sets only the two given flags; ManterVinculo stays false and IgnorarItensServico stays
        /// true.
        /// </summary>
        public FiltroItem(bool apenasAtivos, bool apenasPrincipal)
        {
            ApenasAtivos = apenasAtivos;
            ApenasPrincipal = apenasPrincipal;
        }

        /// <summary>
        /// Chains to the two-flag constructor first, then sets ManterVinculo.
        /// </summary>
        public FiltroItem(bool apenasAtivos, bool apenasPrincipal, bool manterVinculo) : this(apenasAtivos, apenasPrincipal)
        {
            ManterVinculo = manterVinculo;
        }
        #endregion
    }
}
