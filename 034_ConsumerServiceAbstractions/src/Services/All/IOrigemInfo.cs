/*
 * Internal contract exposing a settable operation origin and station name.
 */
namespace Consumer.ServiceAbstractions.Services.All;

internal interface IOrigemInfo
{
    OrigemOperacao OrigemOperacao { get; set; }
	string NomeEstacao { get; set; } 
}
