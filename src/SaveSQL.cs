/*
 * Stores string, float and int values by key in a DataService database file. Each save updates an
 * existing key or adds a new field. Each read returns a fixed default when the key is missing.
 */
using UnityEngine;

public class SaveSQL : ISave
{
    DataService ds;

    public void Init()
    {
        InitASync();
    }

    void InitASync()
    {
        // One database file per device; Init must run before any other method, or ds is null.
        ds = new DataService(SystemInfo.deviceUniqueIdentifier + ".db");
    }

    public void SaveS(string key, string val)
    {
        if (HasKey(key))
        {
            ds.Update(key, val);
        }
        else
        {
            ds.AddField(key, val);
        }
    }

    public void SaveF(string key, float val)
    {
        if (HasKey(key))
        {
            ds.Update(key, val);
        }
        else
        {
            ds.AddField(key, val);
        }
    }

    public void SaveI(string key, int val)
    {
        if (HasKey(key))
        {
            ds.Update(key, val);
        }
        else
        {
            ds.AddField(key, val);
        }
    }

    public bool HasKey(string key)
    {
         // Every read and save calls this first, so an existing key is looked up twice.
         return ds.GetItemByKey(key) != null;
    }

    public string GetS(string key)
    {
        if (HasKey(key))
        {
            return ds.GetItemByKey(key).Str;
        }
        else
        {
            // A missing string reads as "none" rather than null, and Storage.Load passes this on.
            return "none";
        }
    }

	public float GetF(string key)
	{
		
		if (HasKey(key))
		{
			return ds.GetItemByKey(key).Flo;
		}
		else
		{
			// Missing floats and ints both default to 1.
			return 1f;
		}
	}

	public int GetI(string key)
	{
		
		if (HasKey(key))
		{
			return ds.GetItemByKey(key).Integ;
		}
		else
		{
			return 1;
		}
	}

    public void DeleteKey(string key)
    {

        if (HasKey(key))
        {
            ds.DeleteKey(key);
        }
    }
}
