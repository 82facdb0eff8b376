/*
 * Exposes one fixed date at midnight as a static property that builds a new value on each read.
 */
namespace MelvoLix.Commom.NFeNFCe
{
    using System;

    public static class NTVigencia
    {
        public static DateTime Inicio_2020_006_Prod
        {
            get
            {
                return new DateTime(2021, 09, 01);
            }
        }
    }
}
