using Consumer.Common;
using Consumer.Common.Impressao;
using Consumer.Common.Tef;
using Consumer.CommonObjects.Progress;
using Consumer.CommonObjects.Responses;
using Consumer.Repository.Db.SqlRepository.Parametro;
using Consumer.Services.Geral;
using Consumer.Services.Infra;
using Consumer.Services.Pedido;
using Consumer.Services.TEF;
using Consumer.Utils.Extensions.DateTimeAdditions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.PessoaEnd;
using Consumer.Utils.Extensions.StringAdditions;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Common.Objects;
using CALVONO.Consumer.Data.Entities;
using System.Data.Entity;
using MelvoLix.NFCe;

namespace Consumer.Services.Fiscal.NFCe
{
    public partial class NFCeService : ServiceContext, INotifyProgress, INotifyProgress<ProgressData>
    {
    }
}
