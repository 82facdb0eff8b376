/*
 * Theme mode and primary color, both held as plain strings.
 */
namespace MeldaNia.Provider.Models.Merchants;

public class MerchantTheme
{
    public string Mode { get; set; }
    public string PrimaryColor { get; set; }
}
