/// <summary>
/// 钩子状态：无、伸出、缩回、钩住墙、钩住角色
/// </summary>
public enum Gouzi_Status
{
    /// <summary>
    /// None is value 0, the default for a field of this enum.
    /// </summary>
    None,
    Gouzi_Shenchu,
    Gouzi_Suohui,
    Gouzi_GouzhuQiang,
    Gouzi_GouzhuJuese
}
