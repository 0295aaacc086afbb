/// <summary>
/// 商务处理类
/// </summary>
/// 
public class BusinessCommand
{
    // 流程类型
    public BusinessTypeEnum BusinessType;

    // 上下文
    public object Context;

    // 执行处理委托
    public GenericDelegate<object> Process;

    // 执行完成后的处理
    public GenericDelegate<object> Completed;

}
