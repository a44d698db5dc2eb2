using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Where each stage sits on the stage maps: Data/StageConfig.xml, shipped with the game. list is
/// the world map's stages, yzlist the expedition map's.
/// </summary>
public class StageConfigXML
{
	public List<SystemStruct.StageMapConfig> list = new List<SystemStruct.StageMapConfig>();
	public List<SystemStruct.StageMapConfig> yzlist = new List<SystemStruct.StageMapConfig>();

	public StageConfigXML()
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(System.AppContext.BaseDirectory, "Data", "StageConfig.xml"));
		foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("stage"))
			list.Add(Read(e));
		foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("yzstage"))
			yzlist.Add(Read(e));
	}

	static SystemStruct.StageMapConfig Read(XmlElement e)
	{
		SystemStruct.StageMapConfig c = new SystemStruct.StageMapConfig();
		c.stageindex = int.Parse(e.GetAttribute("index"));
		c.x = float.Parse(e.GetAttribute("x"), System.Globalization.CultureInfo.InvariantCulture);
		c.y = float.Parse(e.GetAttribute("y"), System.Globalization.CultureInfo.InvariantCulture);
		c.useimage = e.GetAttribute("image");
		c.type = int.Parse(e.GetAttribute("type"));
		return c;
	}
}
