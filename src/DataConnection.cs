using UnityEngine;
using LitJson;


/// <summary>
/// 数据解析类1【用来解析数据库名称等信息】
/// </summary>
[System.Serializable]
public class Configuration
{

	//书籍名称（数据库名称）
	public string bookname{ get; set;}
	//书籍路径 (后台存储地址)
	public string filepath{ get; set;}
	//隐藏，预留
	public string reason{ get; set;}
	//书籍说明
	public string explains{ get; set;}
	//书籍id（隐藏，预留）
	public int id{ get; set;}
	//书籍图片名称（主书脊）
	public string name{ get; set;}
	// 预留
	public string scrollx{ get; set;}
	//预留
	public string scrolly{ get; set;}
	//预留
	public string scrollz{ get; set;}
}

/// <summary>
/// This class has no members.
/// </summary>
public class DataConnection
{
}
