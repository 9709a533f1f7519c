/*
 * Wraps one XmlDocument and addresses elements by name under a parent, using the document root
 * when the parent is null. Lookups scan only direct children and take the first child whose name
 * matches. The load and save methods, including CreateFile, catch exceptions and return false.
 * Getters return null when the node or attribute is absent. Setters return false in that case and
 * only change attributes that already exist. CreateFile and AddNewNode build the structure those
 * setters need.
 */
using	System;
using	System.Xml;

namespace CSLib.Xml
{
	/// <summary>
	/// 简单方便的操作 xml。
	/// </summary>
	public class XmlSimple
	{
		public	XmlDocument Document
		{
			get {return m_Document;}
		}
		/// <summary>
		/// With a null XmlResolver, external DTDs and entities are not fetched while loading.
		/// </summary>
		protected XmlDocument m_Document = new XmlDocument { XmlResolver = null };

		public bool	Load(string path)
		{
			try
			{
				// Load errors are swallowed and reported as false; a failed load leaves the
				// document empty, or holding only what was read before the error.
				m_Document.Load(path);
			}
			catch(System.Exception)
			{
				return	false;
			}
			return	true;
		}
		public bool	LoadXml(string xmlString)
		{
			try
			{
				m_Document.LoadXml(xmlString);
			}
			catch(System.Exception)
			{
				return	false;
			}
			return	true;
		}
		public bool	Save(string path)
		{
			try
			{
				m_Document.Save(path);
			}
			catch(System.Exception)
			{
				return	false;
			}
			return	true;
		}
		//
		// 返回文档的根
		//
		public	XmlNode	GetRoot()
		{
			if( m_Document == null )
				return	null;
			// This is null until a document with a root element has been loaded.
			return m_Document.DocumentElement;
		}
		//
		// 指定父节点 parent 获取节点 name
		//
		public XmlNode	GetNode(XmlNode parent, string name)
		{
			if( parent == null )
				parent = GetRoot();
			if( parent == null )
				return	null;
			// ChildNodes also holds comments and text nodes, and duplicates after the first match
			// are never reached.
			foreach(XmlNode child in parent.ChildNodes)
			{
				if( child.Name == name )
				{
					return child;
				}
			}
			return	null;
		}
		//
		// 指定节点 node，获取节点属性
		//
		public XmlAttribute GetAttr(XmlNode node, int pos)
		{
			// Valid positions run from 0 to Count - 1; for example, with 5 attributes, pos 5
			// returns null.
			if( node == null || pos < 0 || node.Attributes.Count <= pos )
				return	null;
			return node.Attributes[pos];
		}
		public XmlAttribute GetAttr(XmlNode node, string name)
		{
			if( node != null )
			{
				foreach(XmlAttribute attr in node.Attributes)
				{
					if( attr.Name == name )
						return attr;
				}
			}
			return	null;
		}
		//
		// 指定节点 node，获取指定属性的值
		//
		public string GetAttrValue(XmlNode node, int pos)
		{
			XmlAttribute attr = GetAttr(node, pos);
			if( attr == null )
				return null;
			return attr.Value;
		}
		public string GetAttrValue(XmlNode node, string name)
		{
			XmlAttribute attr = GetAttr(node, name);
			if( attr == null )
				return null;
			return attr.Value;
		}
		//
		// 指定父节点 parent，获取子节点 node 的属性
		// 
		public string GetAttrValue(XmlNode parent, string node, int pos)
		{
			return GetAttrValue(GetNode(parent, node), pos);
		}
		public string GetAttrValue(XmlNode parent, string node, string attr)
		{
			return GetAttrValue(GetNode(parent, node), attr);
		}
		//
		// 指定父节点 parent，获取子节点 node 的属性值
		//
		public string[] GetAttrsValues(XmlNode parent, string node)
		{
			XmlNode child = GetNode(parent, node);
			if( child == null )
				return null;
			// Values follow document order; an element without attributes gives an empty array,
			// not null.
			string[] values = new string[child.Attributes.Count];
			for(int i=0; i<child.Attributes.Count; i++)
			{
				values[i] = child.Attributes[i].Value;
			}
			return	values;
		}
		//
		// 设置属性
		//
		public bool SetAttrValue(XmlNode parent, string node, int pos, string val)
		{
			// Fails without creating anything when the attribute is absent; only the in-memory
			// document changes until Save.
			XmlAttribute attr = GetAttr(GetNode(parent, node), pos);
			if( attr != null )
				attr.Value = val;
			return null != attr;
		}
		public bool SetAttrValue(XmlNode parent, string node, string attr, string val)
		{
			XmlAttribute xa = GetAttr(GetNode(parent, node), attr);
			if( xa != null )
				xa.Value = val;
			return null != xa;
		}
		public bool SetAttrsValues(XmlNode parent, string node, string[] values)
		{
			XmlNode child = GetNode(parent, node);
			// Counts must match exactly: three attributes and two values return false, and nothing
			// is changed.
			if( child == null || child.Attributes.Count != values.Length )
				return	false;
			for(int i=0; i<child.Attributes.Count; i++)
			{
				child.Attributes[i].Value = values[i];
			}
			return true;
		}
		//
		// 创建一个文件
		//
		public bool CreateFile(string docElement, string encoding, string description, string path)
		{
			string	strXml;
			// Encoding and description are inserted verbatim. Text that breaks the XML, such as
			// "--" inside a comment, makes LoadXml throw, and false is returned.
			strXml  = @"<?xml version=""1.0"" encoding=""" + encoding + @""" ?>";
			strXml += "<!--  " + description + "  -->";
			strXml += @"<" + docElement + ">";
			strXml += @"</" + docElement + ">";
			try
			{
				// Replaces whatever document was loaded before, even if the later Save fails.
				m_Document.LoadXml(strXml);
				return	Save(path);
			}
			catch(System.Exception)
			{
				return	false;
			}
		}
		//
		// 把创建的节点添加到父节点上
		//
		public bool AddNewNode(XmlNode parent, string name, string[] attributes, string sibling)
		{
			if( parent == null )
				parent = GetRoot();
			if( m_Document == null || parent == null )
				return	false;
			
			// 创建节点
			XmlNode newNode = m_Document.CreateNode(XmlNodeType.Element, name, null);

			// 创建并添加属性
			foreach(string attr in attributes)
			{
				// Entries are attribute names, created with empty values. For example, x, y, w, h
				// and ws prepare an element for the settings form-layout methods.
				XmlAttribute xa = m_Document.CreateAttribute(attr);
				newNode.Attributes.Append(xa);
			}
			// 添加到指定的位置
			if( sibling == null )
			{
				// A null sibling places the new node after all existing children.
				parent.AppendChild(newNode);
			}
			else
			{
				// When the named sibling is not found the node is not inserted, and false is returned.
				XmlNode siblingNode = GetNode(parent, sibling);
				if( siblingNode == null )
					return	false;
				// Placed right after the first child with the sibling's name.
				parent.InsertAfter(newNode, siblingNode);
			}
			return	true;
		}
		public bool DeleteNode(XmlNode parent, string name)
		{
			if( parent == null )
				parent = GetRoot();
			XmlNode node = GetNode(parent, name);
			// Only the first matching child is removed; later duplicates stay. Nothing is saved
			// here.
			if( node != null )
				parent.RemoveChild(node);
			return null != node;
		}
	}
}
