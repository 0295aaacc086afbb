/// <summary>
/// Real-name check methods listed by the server (plcMethod).
/// </summary>
public enum AuthMethod
{
    Alipay,
    IdAudit,
}
