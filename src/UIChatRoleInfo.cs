/*
 * Holds a chat contact's id, level, junxian_id, name and intimacy. A pid of zero marks the entry
 * as empty.
 */
using UnityEngine;

public class UIChatRoleInfo
{
	public uint pid = 0;
	public uint lv = 0;
	public uint junxian_id;
	public string pname = string.Empty;
	public int index = -1;

	public int intimacy;

	/// <summary>
	/// Shared by all instances. Both constructors read it and then increment it, so the first
	/// instance gets index 10000 and the next 10001.
	/// </summary>
	static int order = 10000;

	public UIChatRoleInfo(string name, uint id, uint lv, uint junxian_id, int intimacy = 0)
	{
		this.pname = name;
		this.pid = id;
		this.lv = lv;
		this.junxian_id = junxian_id;
		this.intimacy = intimacy;

		this.index = order++;
	}

	// empty setting
	public UIChatRoleInfo()
	{
		this.index = order++;
	}
	public void Clear()
	{
		this.pname = string.Empty;
		this.pid = 0;
		this.lv = 0;
		this.junxian_id = 0;
		this.index = -1;
	}
	public bool IsEmpty
	{
		get
		{
			return pid == 0;
		}
	}

	public static UIChatRoleInfo Empty()
	{
		return new UIChatRoleInfo();
	}
}
