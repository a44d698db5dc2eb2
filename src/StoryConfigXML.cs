using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// When each story plays: Data/StoryConfig.xml, shipped with the game. A story's type says what
/// its parma1 and parma2 are matched with (1 and 2: the stage and its screen, 3: the player's
/// level, 4: a task).
/// </summary>
public class StoryConfigXML
{
	public List<SystemStruct.StoryConfig> list = new List<SystemStruct.StoryConfig>();

	public StoryConfigXML()
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(System.AppContext.BaseDirectory, "Data", "StoryConfig.xml"));
		foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("story"))
		{
			SystemStruct.StoryConfig c = new SystemStruct.StoryConfig();
			c.id = e.GetAttribute("id");
			c.type = e.GetAttribute("type");
			c.parma1 = e.GetAttribute("parma1");
			c.parma2 = e.GetAttribute("parma2");
			list.Add(c);
		}
	}
}
