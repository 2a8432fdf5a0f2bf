using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class Storage
{
  public static bool SaveSlot<T>(ref T data, int slot) where T : StorageData {
    // Slot 3 maps to "savedgame3.sav".
    return Save(ref data, "savedgame" + slot + ".sav");
  }

  public static bool LoadSlot<T>(ref T data, int slot) where T : StorageData {
    return Load(ref data, "savedgame" + slot + ".sav");
  }

  // serializes given data in xml
  // can be general data (level data) or user data (saved-game)
  public static bool Save <T>( ref T data, string fileName ) where T: StorageData {

      bool success = false;
      // Needed because a fileName holding a subfolder would otherwise fail to create.
      string finalPath = Application.persistentDataPath+"/"+fileName;

      // validate save path
      Directory.CreateDirectory( Path.GetDirectoryName(finalPath) );

      // loading from persistent slots is async, but storage is not
      // this amount of work will not cause any performance issue, and this is a game, not a server

      FileStream file = File.Create(finalPath);
      if (file != null) {
          success = true;
          try {
              XmlSerializer serializer = new XmlSerializer(typeof(T));
              // File.Create truncates any old file first, so a failed serialise leaves a broken
              // file.
              serializer.Serialize(file, data);
          } catch (System.Exception e) {
              Debug.Log("SAVE to file '"+finalPath+"' FAILED with EXCEPTION: "+e);
              success = false;
          }
          file.Close();
      }

      return success;
  }

    // descrialize data from a xml file, return true if successful
    public static bool Load <T>(ref T data, string fileName) where T: StorageData {

        bool success = false;
        string finalPath = Application.persistentDataPath+"/"+fileName;

        if(File.Exists(finalPath)) {

            // no async possible
            FileStream file = File.Open(finalPath, FileMode.Open);

            if (file != null) {
                try {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    // Failure keeps success false, but data may already be replaced by a result
                    // that failed IsValid.
                    data = (T) serializer.Deserialize(XmlReader.Create(file, SafeReaderSettings()));
                    success = (data != null && data.IsValid());
                } catch (System.Exception e) {
                    Debug.Log("LOAD from file '"+finalPath+"' FAILED with EXCEPTION: "+e);
                }
                file.Close();
            }
        }

        return success;
    }

    public static bool LoadFromText <T>(ref T data, string text) where T: StorageData {

        bool success = false;
        System.IO.StringReader mem = new System.IO.StringReader(text);

        try {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            data = (T) serializer.Deserialize(XmlReader.Create(mem, SafeReaderSettings()));
            success = (data != null && data.IsValid());
        } catch (System.Exception e) {
            // Logs the whole input text.
            Debug.Log("LOAD from text '"+text+"' FAILED with EXCEPTION: "+e);
        }

        return success;
    }

    private static XmlReaderSettings SafeReaderSettings() {
        XmlReaderSettings settings = new XmlReaderSettings();
        // Rejects DTDs and external resolution so loaded XML cannot expand entities or fetch
        // resources.
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        return settings;
    }
}

public enum FXID
{
  SplashSmall,
  Splash,
  Ripple,
  RippleTrail,
  Focus,
  /// <summary>
  /// Count is the number of entries, not an effect.
  /// </summary>
  Count
}
