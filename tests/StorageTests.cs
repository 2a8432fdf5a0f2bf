/*
 * Checks that configuration data round-trips through named files and numbered slots. It also
 * checks that loading refuses missing files, malformed XML, documents with a DOCTYPE, non-XML
 * text, and data whose validity check fails. Each test starts with Fresh, which resets the engine
 * and points the persistent data path at an emptied temporary directory.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StorageTests
{
	/// <summary>
	/// This class always fails its validity check, so it can be saved but must never load.
	/// </summary>
	public class Invalid : StorageData
	{
		public override bool IsValid()
		{
			return false;
		}
	}

	const string Xml = "<ConfigData><m_musicVolume>0.5</m_musicVolume></ConfigData>";

	internal static string Fresh()
	{
		Engine.Reset();
		string path = Path.Combine(Path.GetTempPath(), "fwtests");
		// Deleting first removes files left by earlier tests, so the missing-file checks really
		// find nothing.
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
		// Slot 3 is expected on disk as savedgame3.sav under the persistent data path.
		Assert.True(Storage.Save(ref data, "sub/c.xml") && Storage.SaveSlot(ref data, 3) && File.Exists(path + "/savedgame3.sav"));
		ConfigData a = new ConfigData(), b = new ConfigData();
		Assert.True(Storage.Load(ref a, "sub/c.xml") && Storage.LoadSlot(ref b, 3));
		foreach (ConfigData r in new[] { a, b })
			Assert.True(r.m_fps == FPSQuality.Max && r.m_musicVolume == 0.25f);
	}

	[Fact]
	public void RefusesMissingInvalidAndUnsafeData()
	{
		string path = Fresh();
		// The same ConfigData content loads once the DOCTYPE is removed, so the refusal of this
		// text comes from the DOCTYPE alone.
		string dtd = "<!DOCTYPE ConfigData [<!ENTITY v \"1\">]>" + Xml;
		ConfigData d = new ConfigData();
		Assert.False(Storage.Load(ref d, "none.xml") || Storage.LoadSlot(ref d, 1));
		File.WriteAllText(path + "/bad.xml", "<ConfigData><m_fps>");
		File.WriteAllText(path + "/dtd.xml", dtd);
		Assert.False(Storage.Load(ref d, "bad.xml") || Storage.Load(ref d, "dtd.xml"));
		Assert.False(Storage.LoadFromText(ref d, dtd) || Storage.LoadFromText(ref d, "x"));
		Assert.True(Storage.LoadFromText(ref d, Xml) && d.m_musicVolume == 0.5f);
		Invalid i = new Invalid();
		Assert.True(Storage.Save(ref i, "i.xml"));
		Assert.False(Storage.Load(ref i, "i.xml") || Storage.LoadFromText(ref i, "<Invalid />"));
	}
}
