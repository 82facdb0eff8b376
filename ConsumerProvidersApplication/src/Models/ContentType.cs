namespace Consumer.Providers.Application.Models
{
    /// <summary>
    /// How the fields of a request are sent: as a JSON body, or as name=value pairs (in the query
    /// string for GET and DELETE, in a form body otherwise). The upper-case names are the same kinds.
    /// </summary>
    public enum ContentType
    {
        Json,
        JSON = Json,
        JsonUTF,
        JsonUTF8 = JsonUTF,
        Form,
        FormUrlEncoded,
        URL_ENCODED_FORM = FormUrlEncoded,
        QueryString
    }
}
