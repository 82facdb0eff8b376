/*
 * Shortens versions for display and fills in undefined version parts.
 */
using System;
using System.Text;

namespace CALVONO.Common.Extensions
{
    public static class VersionExtensions
    {
        public static string ObterVersaoResumida(this Version self)
        {
            var versao = new StringBuilder();

            versao.Append($"{self.Major}.{self.Minor}");
            if (self.Revision > 0)
                versao.Append($".{self.Build}.{self.Revision}");
            else if (self.Build > 0)
                versao.Append($".{self.Build}");

            return versao.ToString();
        }

        public static Version CriarVersaoCompleta(this Version self)
        {
            var major = self.Major;
            var minor = self.Minor;
            var build = self.Build;
            var revision = self.Revision;

            // Parts that are undefined (-1) become 0, so new Version(1, 2) becomes 1.2.0.0.
            if (major < 0)
                major = 0;
            if (minor < 0)
                minor = 0;
            if (build < 0)
                build = 0;
            if (revision < 0)
                revision = 0;

            return new Version(major, minor, build, revision);
        }
    }
}
