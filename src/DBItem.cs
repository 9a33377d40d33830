/*
 * Row type holding one keyed value in string, float or integer columns.
 */
using UnityEngine;
using SQLite;


public class DBItem {

	public DBItem()
	{ }

	[PrimaryKey]
	public string Key { get; set; }
	public string Str { get; set; }
	public float Flo { get; set; }
	public int Integ { get; set; }
}
