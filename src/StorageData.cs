using System;
using System.Xml.Serialization;

[Serializable]
public class StorageData{

	// when loading to determine is not a bug..
	public virtual bool IsValid()
	{
		return true;
	}

}

public enum FPSQuality{
	Low,		//[LOW FPS QUALITY]
	High,   //[HIGH FPS QUALITY HDR]
  Max     //[MAX]
}
