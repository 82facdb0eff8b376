/*
 * Two string constants, "Key" and "Value", kept as shared fixed names.
 */
namespace CALVONO.Common
{
    public class KeyValueOptions
    {
        public const string Key = "Key";
        public const string Value = "Value";
    }
}
