namespace ApiClient.Abstractions.CloudDrives
{
    /// <summary>
    /// Serviço de nuvem que recebe o backup e o tipo de arquivo que ele guarda.
    /// </summary>
    public class UploadServiceViewModel
    {
        public string ServiceName { get; set; }

        public string FileType { get; set; }
    }

    /// <summary>
    /// Arquivo local a enviar e o nome que ele recebe na nuvem.
    /// </summary>
    public class UploadFileViewModel
    {
        public string FilePath { get; set; }

        public string Name { get; set; }
    }
}
