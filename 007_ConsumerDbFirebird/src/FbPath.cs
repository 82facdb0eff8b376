/*
 * Finds the directory of the Firebird binaries for an instance. It first uses the executable path
 * of the installed Windows service for that instance. When the service is missing or its path
 * can't be parsed, it falls back to a standard Program Files folder.
 */
using Consumer.Common;
using System.IO;

namespace Consumer.Db.Firebird
{
    public static class FbPath
    {
        private static string FbPathDefault40 { get { return (Path.Combine(PathHelper.ProgramFiles, "Firebird", "Firebird_4_0")); } }

        private static string FbPathConsumer { get { return (Path.Combine(PathHelper.ProgramFiles, "FirebirdConsumer")); } }

        public static string GetUtilitiesDirectory(InstanciasFirebird instancia)
        {
            string utilities = null;

            // Any instance other than FirebirdConsumer looks up the default service.
            var serviceBd = WindowsDesktop.Services.WmiServiceUtils.GetWindowsService(instancia == InstanciasFirebird.FirebirdConsumer ? FbServicos.Consumer : FbServicos.Default);
            if (serviceBd != null)
            {
                var response = FbUtils.ExtractServicePath(serviceBd.Path, false);
                if (response.Success)
                    utilities = response.Model;
            }

            // For example, with no service found, FirebirdConsumer gives
            // ProgramFiles\FirebirdConsumer and every other instance gives
            // ProgramFiles\Firebird\Firebird_4_0.
            if (string.IsNullOrEmpty(utilities))
                utilities = instancia == InstanciasFirebird.FirebirdConsumer ? FbPathConsumer : FbPathDefault40;

            return utilities;

        }
    }
}
