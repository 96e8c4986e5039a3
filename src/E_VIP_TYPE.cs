/// <summary>
/// The kinds of VIP the VIP screen opens on.
/// </summary>
public enum E_VIP_TYPE
{
    E_SUPER_VIP,
}
