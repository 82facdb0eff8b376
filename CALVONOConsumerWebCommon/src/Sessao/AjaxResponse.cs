namespace CALVONO.Consumer.WebCommon.Sessao
{
    /// <summary>
    /// Resposta JSON das ações chamadas por script nas páginas.
    /// </summary>
    public class AjaxResponse<T>
    {
        public AjaxResponse(T data)
        {
            Data = data;
        }

        public T Data { get; set; }
    }
}
