/// <summary>
/// Windows versions numbered implicitly from 0 to 3, where None is 0.
/// </summary>
public enum OSVersion
{
    None,
    Windows7,
    Windows8,
    Windows10
}
