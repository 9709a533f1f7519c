/*
 * Checks that XmlSettings reads and writes named entries of an XML settings file and stores a
 * form's window state and bounds in an entry's five attributes. Each test gets its own temporary
 * directory and a fresh copy of the fixture. Writes are checked through a second XmlSettings on
 * the same path, so they must reach the file.
 */
using	System;
using	System.Drawing;
using	System.IO;
using	System.Windows.Forms;
using	Xunit;
using	CSLib.Xml;

namespace CSLib.Xml.Tests
{
	public class XmlSettingsTests : IDisposable
	{
		/// <summary>
		/// Lang has one attribute; Main and Empty carry ws, x, y, w, h in that order, and Empty's
		/// values are blank.
		/// </summary>
		private const string Text = "<Settings><Lang v='en'/><Main ws='0' x='10' y='20' w='300' h='200'/><Empty ws='' x='' y='' w='' h=''/></Settings>";
		/// <summary>
		/// A fresh GUID name for each test instance keeps tests from sharing a file; Dispose
		/// removes the directory.
		/// </summary>
		private string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
		private XmlSettings m_Settings = new XmlSettings();

		public XmlSettingsTests()
		{
			m_Settings.Path = Path.Combine(m_Dir, "settings.xml");
			File.WriteAllText(m_Settings.Path, Text);
		}
		public void Dispose()
		{
			Directory.Delete(m_Dir, true);
		}
		private XmlSettings Reread()
		{
			return new XmlSettings { Path = m_Settings.Path };
		}

		[Fact]
		public void ReadSettings()
		{
			Assert.Equal("en", m_Settings.Get("Lang"));
			Assert.Equal("300", m_Settings.Get("Main", "w"));
			Assert.Equal(new[] { "0", "10", "20", "300", "200" }, m_Settings.GetAttributes("Main"));
			Assert.Null(m_Settings.Get("Missing"));
			// A missing file gives null rather than an exception.
			Assert.Null(new XmlSettings { Path = Path.Combine(m_Dir, "none.xml") }.Get("Lang"));
		}
		[Fact]
		public void WriteSettingsToTheFile()
		{
			Assert.True(m_Settings.Set("Lang", "fr"));
			Assert.True(m_Settings.Set("Main", "w", "640"));
			Assert.True(m_Settings.SetAttributes("Empty", new[] { "1", "2", "3", "4", "5" }));
			XmlSettings other = Reread();
			Assert.Equal("fr", other.Get("Lang"));
			Assert.Equal("640", other.Get("Main", "w"));
			Assert.Equal(new[] { "1", "2", "3", "4", "5" }, other.GetAttributes("Empty"));
		}
		[Fact]
		public void SetNeverCreatesAndLeavesTheFile()
		{
			Assert.False(m_Settings.Set("Missing", "x"));
			Assert.False(m_Settings.Set("Lang", "missing", "x"));
			// One value for Main's five attributes is a count mismatch.
			Assert.False(m_Settings.SetAttributes("Main", new[] { "1" }));
			// Failed writes must leave the fixture text unchanged.
			Assert.Equal(Text, File.ReadAllText(m_Settings.Path));
		}
		[Fact]
		public void SaveFormLayout()
		{
			using( Form form = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(30, 40, 320, 240) } )
			{
				Assert.True(m_Settings.SaveFormLayout("Main", form));
			}
			// ws 0 is a normal window; x, y, w and h follow Bounds.
			Assert.Equal(new[] { "0", "30", "40", "320", "240" }, Reread().GetAttributes("Main"));
		}
		[Fact]
		public void SaveFormLayoutOfAMaximizedFormKeepsItsRestoreBounds()
		{
			using( Form form = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(30, 40, 320, 240), WindowState = FormWindowState.Maximized } )
			{
				Assert.True(m_Settings.SaveFormLayout("Main", form));
				// Lang holds one attribute, not five, so the save fails.
				Assert.False(m_Settings.SaveFormLayout("Lang", form));
			}
			// ws is 2, the Maximized value, while x, y, w and h keep the bounds set before
			// maximizing.
			Assert.Equal(new[] { "2", "30", "40", "320", "240" }, Reread().GetAttributes("Main"));
		}
		[Fact]
		public void LoadFormLayout()
		{
			using( Form form = new Form { StartPosition = FormStartPosition.Manual } )
			{
				Assert.True(m_Settings.LoadFormLayout("Main", form));
				Assert.Equal(new Rectangle(10, 20, 300, 200), form.Bounds);
				Assert.Equal(FormWindowState.Normal, form.WindowState);
			}
		}
		[Fact]
		public void LoadFormLayoutOfAnEmptyOrMissingEntryLeavesTheForm()
		{
			using( Form form = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(10, 20, 300, 200) } )
			{
				// Blank values make the load fail and leave Bounds as set.
				Assert.False(m_Settings.LoadFormLayout("Empty", form));
				Assert.False(m_Settings.LoadFormLayout("Missing", form));
				Assert.Equal(new Rectangle(10, 20, 300, 200), form.Bounds);
			}
		}
	}
}
