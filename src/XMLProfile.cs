/*
 * Keeps an INI-style profile in memory as a table of sections, each a table of key to string
 * value. The profile is stored as XML, with each section a top-level element and each key a child
 * element holding a value attribute. ReadFile replaces the memory contents from such a file,
 * WriteProfileString and GetProfileString edit and query it, and WriteFile saves it back.
 */
using System;
using System.Xml;
using System.Collections;
using System.IO;

namespace Daldara.BizPeri.Common.Utility
{
	public class XMLProfile
	{
		private Hashtable htSection;
		private string VALUE_KEYNAME="value";
		public XMLProfile()
		{
			htSection=new Hashtable();
		}
		public void Clear()
		{
			htSection.Clear();
		}
		public void ReadFile(string FileName)
		{
			// Clearing first means a missing file leaves the profile empty rather than keeping old
			// entries.
			Clear();

			if(File.Exists(FileName))
			{
				StreamReader sr=new StreamReader(FileName);
				// Read as a fragment, since WriteFile puts each section at the top level.
				XmlTextReader xmltr=new XmlTextReader(sr.BaseStream,XmlNodeType.Element,null);
				// A null resolver stops the reader from fetching external resources named in the
				// file.
				xmltr.XmlResolver=null;
				//清除节点间的空格
				xmltr.WhitespaceHandling=WhitespaceHandling.None;
				string S;
				Hashtable hTemp=null;
				try
				{
					while(xmltr.Read())
					{
						switch(xmltr.NodeType)
						{
							case XmlNodeType.Element:
								if(xmltr.Depth==0)//取一级节点
								{
									// For a repeated section name hTemp is not reassigned, so its
									// keys join the section opened last.
									if(!htSection.ContainsKey(xmltr.Name))
									{
										hTemp=new Hashtable();
										htSection.Add(xmltr.Name,hTemp);
									}
								}
								else if(xmltr.Depth==1)//取二级节点
								{
									// Only the first occurrence of a key within a section is kept.
									if(!hTemp.ContainsKey(xmltr.Name))
									{
										S=xmltr.Name;//暂存二级节点名
										xmltr.MoveToAttribute(VALUE_KEYNAME);
										xmltr.ReadAttributeValue();
										hTemp.Add(S,xmltr.Value);
									}
								}
								break;
						}
					}
				}
				finally
				{
					xmltr.Close();
				}
			}
		}

		/// <summary>
		/// Returns Default when either the section or the key is absent; names compare
		/// case-sensitively as Hashtable string keys.
		/// </summary>
		public string GetProfileString(string Section,string Key,string Default)
		{
			if(htSection.Contains(Section))
			{
				Hashtable hTemp=(Hashtable)htSection[Section];
				if(hTemp.Contains(Key))
				{
					return (string)hTemp[Key];
				}
			}
			return Default;
		}

		public void WriteFile(string FileName)
		{
			StreamWriter sw=new StreamWriter(FileName);
			XmlTextWriter xmltw=new XmlTextWriter(sw);
			xmltw.Formatting=Formatting.Indented;//内容层次格式排列.
			xmltw.Indentation=4;//设置内容层次缩进量.
			foreach(string SectionName in htSection.Keys)
			{
				// Several sections are written at depth zero, giving more than one root element;
				// ReadFile reads them back as a fragment.
				xmltw.WriteStartElement(SectionName);//添加一级节点元素
				foreach(string KeyName in ((Hashtable)htSection[SectionName]).Keys)
				{				
					xmltw.WriteStartElement(KeyName);//添加二级节点元素
					xmltw.WriteAttributeString(VALUE_KEYNAME,(string)((Hashtable)htSection[SectionName])[KeyName]);
					xmltw.WriteEndElement();
				}
				xmltw.WriteEndElement();
			}
			xmltw.Close();
		}

		public void WriteProfileString(string Section,string Key,string Value)
		{
			if(!htSection.Contains(Section))
			{
				htSection.Add(Section,new Hashtable());
			}

			Hashtable hTemp=(Hashtable)htSection[Section];
			if(!hTemp.Contains(Key))
			{
				hTemp.Add(Key,Value);
			}
			else
			{
				hTemp[Key]=Value;
			}
		}
	}
}
