/*
 * Gives short extension-method calls that pass Hashtable and string dictionaries to MiniJSON for
 * encoding. They also cast MiniJSON's decoded result to the collection type the caller asks for.
 */
using System.Collections;
using System.Collections.Generic;

//usage:
//var table = new Hashtable();
//table["simple"] = "string";
//string json = table.toJson();
//ArrayList ar = json.arrayListFromJson();
//Hashtable ht = json.hashtableFromJson();
public static class MiniJsonExtensions
{
	public static string toJson( this Hashtable obj )
	{
		return MiniJSON.jsonEncode( obj );
	}


	public static string toJson( this Dictionary<string,string> obj )
	{
		return MiniJSON.jsonEncode( obj );
	}

	public static ArrayList arrayListFromJson( this string json )
	{
		// The as cast gives null instead of throwing when the decoded value is another type;
		// hashtableFromJson does the same.
		return MiniJSON.jsonDecode( json ) as ArrayList;
	}


	public static Hashtable hashtableFromJson( this string json )
	{
		return MiniJSON.jsonDecode( json ) as Hashtable;
	}
}
