/// <summary>
/// Account actions reported by the registration screens.
/// </summary>
public enum ActionEnum
{
    REGISTER,
}
