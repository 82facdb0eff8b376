/*
 * Pairs a table name with the alias used in generated SQL; Transform matches Name ignoring case
 * and substitutes Alias.
 */
namespace CALVONO.Common.Data.Command
{
    public class NameAlias
    {
        public string Name { get; set; }
        public string Alias { get; set; }

        public NameAlias()
        {
            
        }

        public NameAlias(string name, string alias)
        {
            Name = name;
            Alias = alias;
        }
    }
}
