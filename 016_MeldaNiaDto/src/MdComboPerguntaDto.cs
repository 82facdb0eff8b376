/*
 * A combo question with its code, Guid, name and required flag, owning the combo options offered
 * under it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MeldaNia.Dto
{
    public class MdComboPerguntaDto
    {

        public int CodigoPergunta { get; set; }

        public string CodigoGuidComboPergunta { get; set; }

        public string Nome { get; set; }
        
        public bool Obrigatorio { get; set; }

        public List<MdComboOpcaoDto> MdComboOpcaoDto { get; set; }

    }

}
