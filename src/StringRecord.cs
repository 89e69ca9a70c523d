/*
 * Holds one localized text entry with Korean, Japanese, English and Chinese strings. It can be
 * read from a binary stream or a string dictionary and written back in the binary order. strText
 * picks the variant that matches the string table's language.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

//=================================================================
//	Name: String
//=================================================================
public class StringRecord
{
	public int		index;
	public string	strText_kor;
	public string	strText_jap;
	public string	strText_eng;
	public string	strText_cha;
	
	public StringRecord(BinaryReader br) 
	{
		index		= br.ReadInt32();
		strText_kor	= br.ReadString();
		strText_jap	= br.ReadString();
		strText_eng	= br.ReadString();
		strText_cha	= br.ReadString();
	}
	
	public StringRecord(Dictionary<string, string> _data) 
	{
		// Throws if a key is missing or if index is not an integer.
		index		= int.Parse(_data["index"]);
		strText_jap	= _data["jap_text"];
		strText_kor	= _data["kor_text"];
		strText_eng	= _data["eng_text"];
		strText_cha	= _data["cha_text"];
	}
	
	public string strText
	{
		get {
			// Without a table manager or string table, the Korean text is returned.
			if (XcSingleton<TableMgr>.Instance == null || XcSingleton<TableMgr>.Instance.stringTable == null)
				return strText_kor;
			
			switch (XcSingleton<TableMgr>.Instance.stringTable.getStringType) {
			case SystemLanguage.Japanese:
				return strText_jap;
			case SystemLanguage.Korean:
				return strText_kor;
			case SystemLanguage.English:
				return strText_eng;
			case SystemLanguage.Chinese:
				return strText_cha;
			default:
				// Any other language, including SystemLanguage.ChineseSimplified, falls back to
				// English.
				return strText_eng;
			}
		}
	}
	
	public void Write(BinaryWriter bw)
	{
		bw.Write(index);
		bw.Write(strText_kor);
		bw.Write(strText_jap);
		bw.Write(strText_eng);
		bw.Write(strText_cha);
	}
}
