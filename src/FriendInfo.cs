using ProtoBuf;

/// <summary>
/// One person in the friend, recent, foe or black list, as the server sends it.
/// </summary>
[ProtoContract]
public class FriendInfo
{
    [ProtoMember(1)]
    public uint pid;
    [ProtoMember(2)]
    public string pname;
    [ProtoMember(3)]
    public uint lv;
    [ProtoMember(4)]
    public uint junxian_id;
    [ProtoMember(5)]
    public int intimacy;
    [ProtoMember(6)]
    public bool online;

    /// <summary>
    /// A new object each call: the social rows clear the one they hold.
    /// </summary>
    public UIChatRoleInfo GetUIRoleInfo()
    {
        return new UIChatRoleInfo(pname, pid, lv, junxian_id, intimacy);
    }
}
