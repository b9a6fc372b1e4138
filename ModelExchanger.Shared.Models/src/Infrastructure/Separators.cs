/*
 * Defines the semicolon separator in both string and char form, which must stay identical.
 */
namespace ModelExchanger.Shared.Models.Infrastructure
{
    public static class Separators
    {
        public const string EnumerableEnumSeparator = ";";
        public const char EnumerableEnumSeparatorChar = ';';
    }
}
