/// <summary>
/// Names the weapon kinds: None or NinjinGun.
/// </summary>
public enum WeaponType
{
    None,
    NinjinGun
}
