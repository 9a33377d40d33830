/*
 * Keeps keyed values in a SQLite file under the persistent data path, one DBItem row per key. On
 * first run the constructor copies the database bundled in the Android package there, then opens
 * it; the other methods all share that connection.
 */
using System;
using System.Linq;
using UnityEngine;
using SQLite;
using System.IO;

public class DataService  {

	private SQLiteConnection _connection;
	private bool isNew;

	public DataService(string DatabaseName){

		string dbPath = string.Format(@"{0}/{1}", Application.persistentDataPath, DatabaseName);
		// Check to see if the file exists.
		if (!File.Exists(dbPath)) {
			Debug.Log("Database not in Persistent path");
			// Marks a first run so the DBItem table is rebuilt after opening.
			isNew = true;

			// do it for android
			// load db from StreamingAssets path
			string loadDb = "jar:file://" + Application.dataPath + "!/assets/" + DatabaseName; 

			WWW w = new WWW(loadDb);
			// Blocks until the packaged file is fully read.
			while (!w.isDone) { }

			File.WriteAllBytes(dbPath, w.bytes);
			Debug.Log("Database written");
		}

		_connection = new SQLiteConnection(dbPath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create);

		if (isNew)
		{
			// Dropping and recreating empties any DBItem rows copied from the package.
			_connection.DropTable<DBItem>();
			_connection.CreateTable<DBItem>();
		}

		Debug.Log("Final PATH: " + dbPath);     

	}

	public void AddField<T>(string key, T val){
		var item = new DBItem();
		item.Key = key;

		if (typeof(T) == typeof(int))
		{
			item.Integ = (int)Convert.ChangeType(val, typeof(T));
		}
		if (typeof(T) == typeof(float))
		{
			item.Flo = (float)Convert.ChangeType(val, typeof(T));
		}
		if (typeof(T) == typeof(string))
		{
			item.Str = (string)Convert.ChangeType(val, typeof(T));
		}
		_connection.Insert(item);
	}

	public void Update<T>(string key, T val){
		var item = new DBItem();
		item.Key = key;

		if (typeof(T) == typeof(int))
		{
			item.Integ = (int)Convert.ChangeType(val, typeof(T));
		}
		if (typeof(T) == typeof(float))
		{
			item.Flo = (float)Convert.ChangeType(val, typeof(T));
		}
		if (typeof(T) == typeof(string))
		{
			item.Str = (string)Convert.ChangeType(val, typeof(T));
		}

		// Update writes every column by Key, so Update("hp", 5) stores Integ 5 and resets Flo to 0
		// and Str to null.
		_connection.Update(item);
	}

	public void DeleteKey(string key)
	{
		_connection.Delete<DBItem>(key);
	}

	public DBItem GetItemByKey(string key){
		return _connection.Table<DBItem> ().Where (x => x.Key == key).FirstOrDefault();
	}

}
