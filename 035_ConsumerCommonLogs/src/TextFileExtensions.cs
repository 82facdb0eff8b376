/*
 * Wraps TextFileFactory to create JSON-formatted text log providers, and uses PathHelper.LogFolder
 * as the folder when none is given. Each call builds and prepares a new provider and nothing is
 * cached here, so a caller that wants to keep using one file must hold on to the result.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Logs.Text;

namespace Consumer.Common.Logs
{
    public static class TextFileExtensions
    {
        /// <summary>
        /// Prepare is called before the provider is returned, so every public overload hands back a
        /// provider that is already prepared.
        /// </summary>
        static TextFileLogProvider CreateJsonProviderInternal(string prefix, string filePath, FileOccurences occurences)
        {
            var logprovider = TextFileFactory.CreateProvider(prefix, filePath, occurences, TextContentTypes.Json);
            logprovider.Prepare();

            return logprovider;
        }

        public static TextFileLogProvider CreateTextJsonProvider(string prefix, FileOccurences occurences)
        {
            return CreateJsonProviderInternal(prefix, PathHelper.LogFolder, occurences);
        }

        public static TextFileLogProvider CreateTextJsonProvider(string prefix, FileOccurences occurences, string filePath)
        {
            return CreateJsonProviderInternal(prefix, filePath, occurences);
        }

        public static ILogger CreateJsonLogger(string prefix, FileOccurences occurences)
        {
            return CreateJsonProviderInternal(prefix, PathHelper.LogFolder, occurences).Logger;
        }

        public static ILogger CreateJsonLogger(string prefix, FileOccurences occurences, string filePath)
        {
            return CreateJsonProviderInternal(prefix, filePath, occurences).Logger;
        }
    }
}
