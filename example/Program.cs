/*
 * Keeps the main window's state and bounds in settings.xml beside the executable, creating the
 * file with an empty MainForm entry on the first run.
 */
using	System;
using	System.IO;
using	System.Windows.Forms;
using	CSLib.Xml;

namespace CSLib.Xml.Example
{
	//
	// 主表单的位置保存在 exe 旁边的 settings.xml 里
	//
	static class Program
	{
		[STAThread]
		static void Main()
		{
			XmlSettings settings = new XmlSettings();
			settings.Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.xml");
			if( !File.Exists(settings.Path) )
			{
				XmlSimple xml = new XmlSimple();
				xml.CreateFile("Settings", "utf-8", "CSLib.Xml example", settings.Path);
				// The attributes start empty, so on the first run the load below returns false and
				// leaves the form as it was created.
				xml.AddNewNode(null, "MainForm", new string[] { "ws", "x", "y", "w", "h" }, null);
				xml.Save(settings.Path);
			}
			Form form = new Form();
			form.Text = "CSLib.Xml example: move me, close me, start me again";
			// Manual start position lets the loaded bounds stand.
			form.StartPosition = FormStartPosition.Manual;
			settings.LoadFormLayout("MainForm", form);
			form.FormClosing += delegate { settings.SaveFormLayout("MainForm", form); };
			Application.Run(form);
		}
	}
}
