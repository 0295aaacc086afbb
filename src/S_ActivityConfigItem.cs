/// <summary>
/// Plain holder for one activity entry: id, activation flag, two image URLs, end time and jump
/// link.
/// </summary>
public class S_ActivityConfigItem
{
    public int id;
    public int activated;
    public string bigUrl;
    public string smallUrl;
    public string endTime;
    public string jumpUrl;
}
