/*
 * Reports whether the Firebird installer process is running. If the check throws, the exception is
 * logged and false is returned, so a failed check reads the same as "not running".
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using System;

namespace Consumer.Utils.WindowsDesktop.Utils
{
    public static class InstaladorUtils
    {
        public static bool CheckInstaladorFbOpened(ILogger logger)
        {
            bool result = false;

            try
            {
                result = ProcessHelper.RetornaStatusProcesso("WindowsApp.InstaladorFirebird");
            }
            catch (Exception e)
            {
                logger?.WriteException(e);
            }

            return result;
        }
    }
}
