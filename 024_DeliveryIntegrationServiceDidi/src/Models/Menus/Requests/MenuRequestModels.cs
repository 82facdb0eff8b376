namespace DeliveryIntegration.Service.Didi.Models.Menus.Requests
{
    // Bodies of the 99Food menu endpoints, sent as JSON; nothing in the program fills them yet.
    public class MenuDetailsRequestModel
    {
    }

    public class UpdateItemRequestModel
    {
    }

    public class UpdateItemStatusRequestModel
    {
    }

    public class ModifierGroupRequestModel
    {
    }

    public class UploadImageRequestModel
    {
    }

    public class GetImageUrlRequestModel
    {
    }
}
