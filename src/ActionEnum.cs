// Account actions reported by the registration screens.
public enum ActionEnum
{
    REGISTER,
}
