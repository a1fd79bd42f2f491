/// <summary>
/// Has no named members, so its values can only come from casts.
/// </summary>
public enum TokenType
{
}
