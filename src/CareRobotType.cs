/// <summary>
/// The care robot the player has hired (UserData.careRobotType): while one that feeds is at work,
/// the pets' food, water and cleanliness do not drop (BasePetScript).
/// </summary>
public enum CareRobotType
{
    None = 0,
    Auto_Feed = 1,
    Auto_Feed_Pick = 2,
}
