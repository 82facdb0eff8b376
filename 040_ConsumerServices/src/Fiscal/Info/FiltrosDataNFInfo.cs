/*
 * Provides one static string, "InseridoEm", matching the NFInfoDto property of that name.
 */
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.Info
{
    public class FiltrosDataNFInfo
    {
        public static string InseriroEm => "InseridoEm";
    }
}
