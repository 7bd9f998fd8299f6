using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tables read from the CSV files under Resources/CSV, loaded on first use.
/// </summary>
public class CSVData
{
	private static List<CharacterTable> character_list = null;
	public static List<CharacterTable> CharacterList
	{
		get
		{
			if (character_list == null)
			{
				character_list = new List<CharacterTable>();
				TextAsset asset = Resources.Load<TextAsset>("CSV/Character");
				string[] lines = asset == null ? new string[0] : asset.text.Split('\n');
				// Line 0 is the header: Kind,Name,Unlock
				for (int i = 1; i < lines.Length; i++)
				{
					string[] cells = lines[i].Trim().Split(',');
					if (cells.Length < 3) continue;
					CharacterTable table = new CharacterTable();
					table.Kind = int.Parse(cells[0]);
					table.Name = cells[1];
					table.Unlock = (CharacterTable.UNLOCK_KIND)Enum.Parse(typeof(CharacterTable.UNLOCK_KIND), cells[2].Trim());
					character_list.Add(table);
				}
			}
			return character_list;
		}
	}
}

/// <summary>
/// One character: its CharBody.KIND number and how it is unlocked.
/// </summary>
public class CharacterTable
{
	public enum UNLOCK_KIND
	{
		Default,
		Coin,
		Rescue
	}

	public int Kind;
	public string Name;
	public UNLOCK_KIND Unlock;

	public UNLOCK_KIND GetUnLock()
	{
		return Unlock;
	}
}
