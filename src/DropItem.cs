/// <summary>
/// One dropped or rewarded item: a prop id (DropTypeEnum / item template id) and its count.
/// </summary>
public class DropItem
{
    public int id;
    public int count;
}
