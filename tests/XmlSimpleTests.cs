/*
 * Exercises XmlSimple, a thin layer over an XML document that finds elements by name and reads or
 * writes their attributes by position or by name. Failures show up as false or null, and writes
 * never add missing elements or attributes. Every test starts from a small inventory document
 * loaded in the constructor. File tests use a per-test temporary directory that Dispose removes.
 */
using	System;
using	System.IO;
using	Xunit;
using	CSLib.Xml;

namespace CSLib.Xml.Tests
{
	public class XmlSimpleTests : IDisposable
	{
		private string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
		private XmlSimple m_Xml = new XmlSimple();

		public XmlSimpleTests()
		{
			// Attribute order matters: sku is position 0 and qty is position 1.
			Assert.True(m_Xml.LoadXml("<inv><item sku='A1' qty='3'/><box id='9'/></inv>"));
		}
		public void Dispose()
		{
			Directory.Delete(m_Dir, true);
		}

		[Fact]
		public void LoadAndSaveRoundTrip()
		{
			string path = Path.Combine(m_Dir, "inv.xml");
			Assert.True(m_Xml.Save(path));
			XmlSimple other = new XmlSimple();
			Assert.True(other.Load(path));
			// Comparing OuterXml checks that saving and then loading keeps the document.
			Assert.Equal(m_Xml.Document.OuterXml, other.Document.OuterXml);
		}
		[Fact]
		public void LoadAndSaveErrorsGiveFalse()
		{
			// A missing directory, a missing file and unclosed markup each return false rather
			// than throwing.
			Assert.False(m_Xml.Save(Path.Combine(m_Dir, "no", "such", "dir.xml")));
			Assert.False(m_Xml.Load(Path.Combine(m_Dir, "missing.xml")));
			Assert.False(m_Xml.LoadXml("<inv>"));
		}
		[Fact]
		public void FindNodes()
		{
			Assert.Equal("inv", m_Xml.GetRoot().Name);
			// A null parent searches under the root element.
			Assert.Equal("item", m_Xml.GetNode(null, "item").Name);
			Assert.Equal("box", m_Xml.GetNode(m_Xml.GetRoot(), "box").Name);
			Assert.Null(m_Xml.GetNode(null, "missing"));
			// With nothing loaded there is no root, so lookups give null.
			Assert.Null(new XmlSimple().GetNode(null, "item"));
		}
		[Fact]
		public void ReadAttributes()
		{
			var item = m_Xml.GetNode(null, "item");
			Assert.Equal("sku", m_Xml.GetAttr(item, 0).Name);
			Assert.Equal("3", m_Xml.GetAttr(item, "qty").Value);
			Assert.Equal("3", m_Xml.GetAttrValue(item, 1));
			Assert.Equal("A1", m_Xml.GetAttrValue(item, "sku"));
			Assert.Equal("3", m_Xml.GetAttrValue(null, "item", 1));
			Assert.Equal("9", m_Xml.GetAttrValue(null, "box", "id"));
			Assert.Equal(new[] { "A1", "3" }, m_Xml.GetAttrsValues(null, "item"));
			Assert.Null(m_Xml.GetAttrValue(null, "item", "missing"));
			Assert.Null(m_Xml.GetAttrsValues(null, "missing"));
		}
		[Fact]
		public void OutOfRangePositionsGiveNullOrFalse()
		{
			// Positions past the end or below zero give null on read and false on write.
			Assert.Null(m_Xml.GetAttrValue(null, "item", 5));
			Assert.Null(m_Xml.GetAttrValue(null, "item", -1));
			Assert.False(m_Xml.SetAttrValue(null, "box", -2, "v"));
		}
		[Fact]
		public void WriteAttributes()
		{
			Assert.True(m_Xml.SetAttrValue(null, "item", 1, "4"));
			Assert.True(m_Xml.SetAttrValue(null, "box", "id", "10"));
			Assert.Equal("4", m_Xml.GetAttrValue(null, "item", "qty"));
			Assert.Equal("10", m_Xml.GetAttrValue(null, "box", 0));
			// Values are assigned in attribute order, so the array length must equal the attribute
			// count.
			Assert.True(m_Xml.SetAttrsValues(null, "item", new[] { "B2", "7" }));
			Assert.Equal(new[] { "B2", "7" }, m_Xml.GetAttrsValues(null, "item"));
		}
		[Fact]
		public void WritesNeverCreateAndWrongCountsChangeNothing()
		{
			Assert.False(m_Xml.SetAttrValue(null, "box", "missing", "v"));
			Assert.False(m_Xml.SetAttrsValues(null, "item", new[] { "B2" }));
			Assert.False(m_Xml.SetAttrsValues(null, "missing", new string[0]));
			// OuterXml serializes with double quotes, so the unchanged fixture reads this way.
			Assert.Equal("<inv><item sku=\"A1\" qty=\"3\" /><box id=\"9\" /></inv>", m_Xml.Document.OuterXml);
		}
		[Fact]
		public void CreateFile()
		{
			string path = Path.Combine(m_Dir, "new.xml");
			Assert.True(m_Xml.CreateFile("Settings", "utf-8", "made by a test", path));
			XmlSimple other = new XmlSimple();
			Assert.True(other.Load(path));
			Assert.Equal("Settings", other.GetRoot().Name);
			// The comment text is stored with two spaces of padding on each side.
			Assert.Equal("  made by a test  ", other.Document.DocumentElement.PreviousSibling.Value);
			// A space makes the root name invalid, so creation fails before any file is written.
			Assert.False(m_Xml.CreateFile("bad name", "utf-8", "x", Path.Combine(m_Dir, "bad.xml")));
			Assert.False(File.Exists(Path.Combine(m_Dir, "bad.xml")));
		}
		[Fact]
		public void AddNewNode()
		{
			// With no sibling named, the node is appended last and each listed attribute gets an
			// empty value.
			Assert.True(m_Xml.AddNewNode(null, "last", new[] { "a", "b" }, null));
			// A named sibling places the new node right after it.
			Assert.True(m_Xml.AddNewNode(m_Xml.GetRoot(), "second", new string[0], "item"));
			Assert.Equal("<inv><item sku=\"A1\" qty=\"3\" /><second /><box id=\"9\" /><last a=\"\" b=\"\" /></inv>", m_Xml.Document.OuterXml);
		}
		[Fact]
		public void AddNewNodeAfterAMissingSiblingGivesFalse()
		{
			Assert.False(m_Xml.AddNewNode(null, "other", new[] { "a" }, "nope"));
			Assert.Null(m_Xml.GetNode(null, "other"));
		}
		[Fact]
		public void DeleteNode()
		{
			Assert.True(m_Xml.DeleteNode(null, "item"));
			Assert.Null(m_Xml.GetNode(null, "item"));
			// A second delete finds nothing and returns false.
			Assert.False(m_Xml.DeleteNode(null, "item"));
			Assert.False(new XmlSimple().DeleteNode(null, "item"));
		}
	}
}
