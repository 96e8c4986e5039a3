/// <summary>
/// The kind of member request a family command is about (FamilyDto.reqMemType); no command of this
/// client sends one yet.
/// </summary>
public enum FamilyMemRequestType
{
}
