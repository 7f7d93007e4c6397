/// <summary>
/// Declares AttackType as an enum with no named values.
/// </summary>
public enum AttackType
{
}
