using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// One story's dialogue: the steps of the story with that id in Data/Story.xml, shipped with the
/// game, in order: the background, who speaks (RoleTpye 1: the player), the portrait and its
/// place, the text, and whether the portrait hides after it.
/// </summary>
public class StoryXML
{
	public List<SystemStruct.StorySetp> list = new List<SystemStruct.StorySetp>();

	public StoryXML(int index)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(System.AppContext.BaseDirectory, "Data", "Story.xml"));
		foreach (XmlElement story in doc.DocumentElement.GetElementsByTagName("story"))
		{
			if (story.GetAttribute("id") != index.ToString())
				continue;
			foreach (XmlElement e in story.GetElementsByTagName("step"))
			{
				SystemStruct.StorySetp s = new SystemStruct.StorySetp();
				s.BGImage = e.GetAttribute("BGImage");
				s.RoleTpye = e.GetAttribute("RoleTpye");
				s.RoleName = e.GetAttribute("RoleName");
				s.RoleImage = e.GetAttribute("RoleImage");
				s.RolePos = e.GetAttribute("RolePos");
				s.Body = e.GetAttribute("Body");
				s.IsHide = e.GetAttribute("IsHide");
				list.Add(s);
			}
		}
	}
}
