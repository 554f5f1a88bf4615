using ProtoBuf;

/// <summary>
/// An item: its goods index, count and, when worn, its equipment position (EQUIP_POS). The server
/// sends index, count and pos; name, icon and quality come from the goods table (GoodsManager).
/// </summary>
[ProtoContract]
public class Goods
{
    [ProtoMember(1)]
    public int index;
    [ProtoMember(2)]
    public int count;
    [ProtoMember(3)]
    public int pos;
    public string name;
    public string iconName;
    public int quality;
}
