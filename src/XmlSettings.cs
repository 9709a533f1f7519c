/*
 * Stores named settings as attributes on child elements directly under the root of the XML file at
 * Path, working through one XmlSimple. Every call reloads the file first, so the on-disk contents
 * always win and edits that fail halfway are dropped on the next call. Setters only overwrite
 * attributes that already exist and save only when every change succeeded. They never create
 * elements or attributes, so entries must already be in the file.
 */
using System;
using System.Windows.Forms;

namespace CSLib.Xml
{
	/// <summary>
	/// 操作 xml。这里主要是简单配置文件的对象，
	/// 用于保存软件运行时的设定参数，比如表单位置等。
	/// </summary>
	public class XmlSettings
	{
		private XmlSimple m_Xml = new XmlSimple();
		/// <summary>
		/// Must be set before any call; if the file cannot be loaded, getters return null and
		/// setters return false.
		/// </summary>
		public string Path = string.Empty;

		public string Get(string name)
		{
			if( !m_Xml.Load(Path) )
				return null;
			// Reads the element's first attribute by position, whatever its name.
			return m_Xml.GetAttrValue(null, name, 0);
		}
		public string Get(string name, string attrName)
		{
			if( !m_Xml.Load(Path) )
				return null;
			return m_Xml.GetAttrValue(null, name, attrName);
		}
		public string[] GetAttributes(string name)
		{
			if( !m_Xml.Load(Path) )
				return null;
			return m_Xml.GetAttrsValues(null, name);
		}
		public bool Set(string name, string value)
		{
			if( !m_Xml.Load(Path) )
				return false;
			return m_Xml.SetAttrValue(null, name, 0, value) && m_Xml.Save(Path);
		}
		public bool Set(string name, string attrName, string value)
		{
			if( !m_Xml.Load(Path) )
				return false;
			return m_Xml.SetAttrValue(null, name, attrName, value) && m_Xml.Save(Path);
		}
		public bool SetAttributes(string name, string[] attributes)
		{
			if( !m_Xml.Load(Path) )
				return false;
			return m_Xml.SetAttrsValues(null, name, attributes) && m_Xml.Save(Path);
		}
		//
		// 自动加载表单位置
		//
		public bool LoadFormLayout(string name, Form form)
		{
			// A missing or empty value makes int.Parse throw, and false is returned.
			if( !m_Xml.Load(Path) )
				return false;
			try
			{
				form.Left	= int.Parse(Get(name, "x"));
				form.Top	= int.Parse(Get(name, "y"));
				form.Width	= int.Parse(Get(name, "w"));
				form.Height	= int.Parse(Get(name, "h"));
				form.WindowState = (FormWindowState)(int.Parse(Get(name, "ws")));
				return true;
			}
			catch(Exception) {}
			return false;
		}
		public bool SaveFormLayout(string name, Form form)
		{
			if( !m_Xml.Load(Path) )
				return false;
			try
			{
				string strLeft	= form.Left.ToString();
				string strTop	= form.Top.ToString();
				string strWidth	= form.Width.ToString();
				string strHeight= form.Height.ToString();
				string strState	= ((int)form.WindowState).ToString();
				// When the form is maximized or minimized, its live bounds are not its normal
				// size. RestoreBounds gives the normal bounds, so a maximized form saves the size
				// it returns to.
				if( form.WindowState != FormWindowState.Normal )
				{
					strLeft	= form.RestoreBounds.Left.ToString();
					strTop	= form.RestoreBounds.Top.ToString();
					strWidth	= form.RestoreBounds.Width.ToString();
					strHeight	= form.RestoreBounds.Height.ToString();
				}
				// The && chain stops at the first missing attribute. The file is then not saved,
				// and the partial edits are lost on the next reload.
				return m_Xml.SetAttrValue(null, name, "ws", strState)
					&& m_Xml.SetAttrValue(null, name, "x", strLeft)
					&& m_Xml.SetAttrValue(null, name, "y", strTop)
					&& m_Xml.SetAttrValue(null, name, "w", strWidth)
					&& m_Xml.SetAttrValue(null, name, "h", strHeight)
					&& m_Xml.Save(Path);
			}
			catch(Exception) {}
			return false;
		}
	}
}
