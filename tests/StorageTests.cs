using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StorageTests
{
	public class Invalid : StorageData
	{
		public override bool IsValid()
		{
			return false;
		}
	}

	public class Unsaveable : StorageData
	{
		public Dictionary<int, int> m_map = new Dictionary<int, int>();
	}

	const string Xml = "<ConfigData><m_musicVolume>0.5</m_musicVolume></ConfigData>";

	internal static string Fresh()
	{
		Engine.Reset();
		string path = Path.Combine(Path.GetTempPath(), "fwtests");
		if (Directory.Exists(path))
			Directory.Delete(path, true);
		Directory.CreateDirectory(path);
		return Application.persistentDataPath = path;
	}

	[Fact]
	public void SavesAndLoadsFilesAndSlots()
	{
		string path = Fresh();
		ConfigData data = new ConfigData();
		data.m_fps = FPSQuality.Max;
		data.m_musicVolume = 0.25f;
		Assert.True(Storage.Save(ref data, "sub/c.xml"));
		Assert.True(Storage.SaveSlot(ref data, 3));
		Assert.True(File.Exists(path + "/savedgame3.sav"));
		ConfigData a = new ConfigData(), b = new ConfigData();
		Assert.True(Storage.Load(ref a, "sub/c.xml"));
		Assert.True(Storage.LoadSlot(ref b, 3));
		foreach (ConfigData r in new[] { a, b })
		{
			Assert.Equal(FPSQuality.Max, r.m_fps);
			Assert.Equal(0.25f, r.m_musicVolume);
		}
	}

	[Fact]
	public void RefusesMissingInvalidAndUnsafeData()
	{
		string path = Fresh();
		string dtd = "<!DOCTYPE ConfigData [<!ENTITY v \"1\">]>" + Xml;
		ConfigData d = new ConfigData();
		Assert.False(Storage.Load(ref d, "none.xml"));
		Assert.False(Storage.LoadSlot(ref d, 1));
		File.WriteAllText(path + "/bad.xml", "<ConfigData><m_fps>");
		File.WriteAllText(path + "/dtd.xml", dtd);
		Assert.False(Storage.Load(ref d, "bad.xml"));
		Assert.False(Storage.Load(ref d, "dtd.xml"));
		Assert.False(Storage.LoadFromText(ref d, dtd));
		Assert.False(Storage.LoadFromText(ref d, "x"));
		Assert.True(Storage.LoadFromText(ref d, Xml));
		Assert.Equal(0.5f, d.m_musicVolume);
		Invalid i = new Invalid();
		Assert.True(Storage.Save(ref i, "i.xml"));
		Assert.False(Storage.Load(ref i, "i.xml"));
		Assert.False(Storage.LoadFromText(ref i, "<Invalid />"));
		Unsaveable u = new Unsaveable();
		Assert.False(Storage.Save(ref u, "u.xml"));
	}
}
