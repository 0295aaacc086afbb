// Real-name check methods listed by the server (plcMethod).
public enum AuthMethod
{
    Alipay,
    IdAudit,
}
