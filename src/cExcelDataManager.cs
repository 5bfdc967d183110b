/*
 * Keeps game data tables loaded from JSON resources in static fields and answers lookups on them.
 * Initialize registers float conversions with LitJson and creates empty containers, and Load then
 * fills them through JsonReader.LoadTable. The Get methods scan their list by id, and
 * IsSlangString tests text against every slang entry as a regular expression. Destroy clears the
 * lists and sets them to null, so Initialize must run again before Load or any lookup. The classes
 * after it are the row types these tables load into.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public static class cExcelDataManager
{
    ///////////////////////////////////
    private static cGameLevelData _gameLevelExcelData = null;
    public static cGameLevelData GameLevelData { get{ return _gameLevelExcelData; } }

	private static List<cBallData> _ballDataList = null;
    public static List<cBallData> BallDataList { get{ return _ballDataList; } }

    private static List<cFlagData> _flagDataList = null;
    public static List<cFlagData> FlagDataList { get{ return _flagDataList; } }

    private static List<cCheerImageData> _cheerImageDataList = null;
    public static List<cCheerImageData> CheerImageDataList { get{ return _cheerImageDataList; } }

    private static List<cTextSlangData> _textSlangDataList = null;
	///////////////////////////////////
    #region [ - Life Cycle - ]
	public static void Initialize()
	{
		// LitJson works with double rather than float. Floats are therefore written as doubles and
		// read back by converting the double to float, which lets float fields such as ballSpeed
		// map.
		JsonMapper.RegisterExporter<float>( (obj, writer) => writer.Write(Convert.ToDouble(obj)) );
		JsonMapper.RegisterImporter<double, float>(Convert.ToSingle);

		// Each container is created only when it is null, so calling Initialize again keeps data
		// that is already loaded.
		if(_gameLevelExcelData == null)
		{
			_gameLevelExcelData = new cGameLevelData();
		}

		if(_ballDataList == null)
		{
			_ballDataList = new List<cBallData>();
		}

		if(_flagDataList == null)
		{
			_flagDataList = new List<cFlagData>();
		}

		if(_cheerImageDataList == null)
		{
			_cheerImageDataList = new List<cCheerImageData>();
		}

		if( _textSlangDataList == null )
		{
			_textSlangDataList = new List<cTextSlangData>();
		}
	}
	
	public static void Load()
	{
		// GameLevelData is one object, while the other tables load as lists of rows.
		LoadExcelDataTable<cGameLevelData>("ExcelData\\GameLevelData", ref _gameLevelExcelData);
		LoadExcelDataListTable<cBallData>("ExcelData\\BallData", ref _ballDataList);
		LoadExcelDataListTable<cFlagData>("ExcelData\\FlagData", ref _flagDataList);
		LoadExcelDataListTable<cCheerImageData>("ExcelData\\CheerImageData", ref _cheerImageDataList);
		LoadExcelDataListTable<cTextSlangData>("ExcelData\\TextSlang", ref _textSlangDataList);
	}
	
    private static void LoadExcelDataTable<T>(string inFilePath, ref T inExcelData) where T : cExcelDataBase
    {
		JsonReader.LoadTable<T>(inFilePath, ref inExcelData);
    }
	
    private static void LoadExcelDataListTable<T>(string inFilePath, ref List<T> inExcelDataList) where T : cExcelDataBase
    {
		JsonReader.LoadTable<T>(inFilePath, ref inExcelDataList);
    }
    #endregion
	///////////////////////////////////
	public static cBallData GetBallData(int inBallID)
	{
		// Linear scan in which the first row with the ID wins when IDs repeat, and null means no
		// match. The list must already exist from Initialize, because Count throws on null.
		for(int i = 0; i < _ballDataList.Count; i++)
		{
			if(_ballDataList[i].id == inBallID)
			{
				return _ballDataList[i];
			}
		}

		return null;
	}
	
	public static cFlagData GetFlagData(int inFlagID)
	{
		for(int i = 0; i < _flagDataList.Count; i++)
		{
			if(_flagDataList[i].id == inFlagID)
			{
				return _flagDataList[i];
			}
		}

		return null;
	}
	
	public static cCheerImageData GetCheerImageData(int inCheerImageID)
	{
		for(int i = 0; i < _cheerImageDataList.Count; i++)
		{
			if(_cheerImageDataList[i].id == inCheerImageID)
			{
				return _cheerImageDataList[i];
			}
		}

		return null;
	}

	public static bool IsSlangString(string inStr)
	{
		for(int i = 0; i < _textSlangDataList.Count; i++)
		{
			// Each slangEnglish value is a regex matched anywhere in the text, ignoring case; for
			// example, an entry "abc" matches "xABCy". The method returns true on the first
			// matching entry.
			bool isMatch = System.Text.RegularExpressions.Regex.IsMatch(inStr, _textSlangDataList[i].slangEnglish, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			if(isMatch == true) return isMatch;
		}

		return false;
	}

	public static void Destroy()
	{
		// After this, GameLevelData returns null, so any code reading its fields throws until the
		// data is initialized and loaded again.
		_gameLevelExcelData = null;
		if(_ballDataList != null)
		{
			_ballDataList.Clear();
			_ballDataList = null;
		}
		if(_flagDataList != null)
		{
			_flagDataList.Clear();
			_flagDataList = null;
		}
		if(_cheerImageDataList != null)
		{
			_cheerImageDataList.Clear();
			_cheerImageDataList = null;
		}
		if(_textSlangDataList != null)
		{
			_textSlangDataList.Clear();
			_textSlangDataList = null;
		}
	}
	///////////////////////////////////
}



public class cBallData : cExcelDataBase
{
	public readonly int id = 0;
	public readonly string name;
	public readonly string shopResourceName;
	public readonly string keyName;
	public readonly int price = 0;
	public readonly int ballLock = 0;
}

public class cCheerImageData : cExcelDataBase
{
	public readonly int id = 0;
	public readonly string name;
	public readonly string mainResource;
	public readonly string subResource;
}

/// <summary>
/// Empty base type that the loader methods require of T.
/// </summary>
public abstract class cExcelDataBase
{
}

public class cFlagData : cExcelDataBase
{
	public readonly int id = 0;
	public readonly string flagName;
	public readonly string flagResourceFile;
}

public class cGameLevelData : cExcelDataBase
{
	public readonly float inputSize = 0;
	public readonly float ballSpeed = 0;
	public readonly int colorArrayMin = 0;
	public readonly int colorArrayMax = 0;
	public readonly float timerDefault = 0;
	public readonly float timerChargePerGoal = 0;
	public readonly float timerChargePerKeeper = 0;
	public readonly float timerApplyRate = 0;
	public readonly float timerApplyLimit = 0;
	public readonly float timerDischargePerGoal = 0;
	public readonly int keeperHp = 0;
	public readonly int extendPhaseFirst = 0;
	public readonly int extendPhaseNext = 0;
	public readonly int comboStartRate = 0;
	public readonly float rewardBoxCooldownSec = 0;
	public readonly int rewardBoxValue = 0;
	public readonly int sfxOffWaveCount = 0;
}

public class cTextSlangData : cExcelDataBase
{
	/// <summary>
	/// Used as a regex pattern by IsSlangString.
	/// </summary>
	public readonly string slangEnglish;
}
