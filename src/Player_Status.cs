/// <summary>
/// 角色状态：活着、死亡、溺水、冰冻、触电
/// </summary>
public enum Player_Status
{
    Alive,
    Dead,
    Dizz,
    Ice,
    Elec
}
