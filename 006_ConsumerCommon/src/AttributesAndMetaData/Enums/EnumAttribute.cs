using System;
using System.ComponentModel;

namespace Consumer.Common.AttributesAndMetaData.Enums
{
    /// <summary>
    /// Texto de exibição de um membro de enum.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumAttribute : DescriptionAttribute
    {
        public EnumAttribute(string descricao) : base(descricao)
        {
        }
    }
}
