/*
 * Describes one resource entry: name, path, tag, type codes, version, relative URLs and load
 * level.
 */
using UnityEngine;

public class ResourceNode
{
	public string name;
	public string path;
	public string tag;
	public int type;	///服务器的资源类型 0 角色 1 场景
	public int ver;
	public string native_relative_url;
	public string net_relative_url;
	public int load_lvl;
	public int plat;	///一级类型
}
