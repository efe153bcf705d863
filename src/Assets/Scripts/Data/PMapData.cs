/*
 * Loads a square puzzle map from a Base64 text resource and turns it into flat arrays for play.
 * The serializable classes here are the records stored in that resource. Load deserializes them
 * with BinaryFormatter in a fixed order. ParseHeader then copies header values into PMapData's
 * properties, and ParseTile builds data and createItem. ParseTile reads the width and height that
 * ParseHeader sets, so the two must run in that order.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

// 이 파일에 정의된 데이터들은 수정할 일이 없으리라 생각되지만 변경의 여지는 있다.
// 기존의 많은 맵파일들이 영향을 받을 수 있으므로 수정할 때는 심사숙고 해주세요

[Serializable()]
public class Tile
{
	public int idx = 0;
	public int x = 0;
	public int y = 0;
	/// <summary>
	/// Cell content stored as the integer value of PMapData.E_TYPE. ParseTile casts it back, so
	/// E_TYPE numbers must stay stable for stored maps to read the same.
	/// </summary>
	public int val = 0;

	public bool active = false; // 해당 인덱스의 타일이 존재하는지      
	public int linkX = 0;
	public int linkY = 0;

}

[Serializable()]
public class Wall
{
	public int idx = 0;
	public int x = 0;
	public int y = 0;
	public bool active = false; // 해당 인덱스의 타일이 존재하는지	
}

[Serializable()]
public class MapFileHeader
{
	public int moveCnt = 0;
	public int petCnt = 0; // 3마리, 항상 3마리 이므로 의미 있는지 ?
	public int[] step = new int[3] { 0, 0, 0 };
	public int score = 0;
	public int tileCnt = 0;
	public bool tutorial = false;

	public int specialMissionCnt = 0; // 임무(돼지/병105070) 개수

	public EMission[] missionType = new EMission[3] { EMission.NONE, EMission.NONE, EMission.NONE };
	public int[] missionCnt = new int[3] { 0, 0, 0 };

	public bool[] isSpecialPet = new bool[5] { false, false, false, false, false }; // 갈릭, 이글, 미묘, 클로니, 무한마왕
	public int[] specialPetCnt = new int[5] { 0, 0, 0, 0, 0 };

	public bool[] isStartPoint = new bool[9] { false, false, false, false, false, false, false, false, false }; // 핫바2인 경우 5블럭 m

	public int[] zomebieHP = new int[3] { 0, 0, 0 };
	public int[] zombiePeriod = new int[3] { 0, 0, 0 };
	public int rndSkillZombieHP = 0;

	public void Reset()
	{
		int i = 0;

		moveCnt = 0;
		petCnt = 0;
		score = 0;

		for (i = 0; i < step.Length; ++i)
		{
			step[i] = 0;
		}

		// Reset leaves a 9 by 9 board size, while a freshly constructed header has tileCnt 0.
		tileCnt = 9;
		tutorial = false;

		specialMissionCnt = 0;

		for (i = 0; i < missionType.Length; ++i)
		{
			missionType[i] = EMission.NONE;
			missionCnt[i] = 0;
		}

		for (i = 0; i < isSpecialPet.Length; ++i)
		{
			isSpecialPet[i] = false;
		}

		for (i = 0; i < specialPetCnt.Length; ++i)
		{
			specialPetCnt[i] = 0;
		}

		for (i = 0; i < isStartPoint.Length; ++i)
		{
			isStartPoint[i] = false;
		}

		for (i = 0; i < zomebieHP.Length; i++)
		{
			zomebieHP[i] = 0;
		}

		for (i = 0; i < zombiePeriod.Length; i++)
		{
			zombiePeriod[i] = 0;
		}

		rndSkillZombieHP = 0;
	}
}

[Serializable()]
public class TestHeader
{
	public int x = 0;
	public int y = 0;	
}

[Serializable()]
public class MapFileTail
{
	public bool isMissionDst = false;
	public int missionDstX = -1;
	public int missionDstY = -1;	

	public void Reset()
	{
		isMissionDst = false;
		missionDstX = -1;
		missionDstY = -1;
	}
}

[Serializable()]
public class ExtSetting
{
	// 맵 우측 상단 정보 표시
	public PItemManager.E_TYPE[] booster = new PItemManager.E_TYPE[3];

	/// <summary>
	/// There is one slot per numeric E_TYPE value below TOTAL, which is 75, so a cell type cast to
	/// int indexes it.
	/// </summary>
	public int[] counter = new int[(int)PMapData.E_TYPE.TOTAL];

	public void Reset()
	{
		for (int i = 0; i < booster.Length; ++i)
		{
			// Reset fills every slot with Total rather than the enum's default first member.
			booster[i] = PItemManager.E_TYPE.Total;
		}

		for (int i = 0; i < counter.Length; ++i)
		{
			counter[i] = 0;
		}
	}
}

[Serializable()]
public class BombTimerSetting
{
	public int bombTimerMin = -1 ;
	public int bombTimerMax = -1;

	public void Reset()
	{
		bombTimerMin = -1;
		bombTimerMax = -1;
	}
}


public class PMapData
{
	/// <summary>
	/// 맵의 타입. 
	/// </summary>
	public enum E_TYPE
	{
		NONE,
		ROCK,
        VIRUS,
        MISSION_DST,
		ICE,
		BOMB,
		CARROT,
		WARP,
		FOOT,

		BOARD = 16,
		BOARD_BOX,
		BOARD_2BOX,
		BOARD_GRILL,

		BOX = 20,
		BOX2,
		GRILL,
		VACCINE,
		SEED_BOTTLE,
		VIRUS_BOTTLE,
		SEED,

		ERASE = 29,

		BLOCK = 30,
		ZOMBIE1,    //10%
		ZOMBIE2,    //20%
		ZOMBIE3,    //30%

		PET1 = 37,
		PET2,
		PET3,
		PET4,
		PET5,
		PET6,

		TP1,
		TP2,

		SPET1 = 48,
		SPET2,
		SPET3,
		SPET4,
		SPET5,

		BoardEmptyBlock = 60,
		BlockEmptyNormal,

		Block_BossAttack1 = 70,

		Special_Horz = 71,
		Special_Vert,
		Special_Bomb,
		Special_Unicorn,

		TOTAL
	}

	public enum E_MODE
	{
		TimeLimit,
		MoveLimit,
		Total
	}

	public MapFileHeader header = new MapFileHeader();
	public List<Tile> tiles = new List<Tile>();
	public List<Wall> wallVert = new List<Wall>();
	public List<Wall> wallHori = new List<Wall>();
	public bool[] createItem{ get; set; }
	public List<MapFileTail> tail = new List<MapFileTail>();

	public ExtSetting extSetting = new ExtSetting();

	public List<Tile> tilesLink = new List<Tile>();

	//폭탄 분단위 타이머 세팅
	public BombTimerSetting bombTimer = new BombTimerSetting();

	public int width
	{
		get;
		set;
	}

	public int height
	{
		get;
		set;
	}

	public E_TYPE[] data
	{
		get;
		set;
	}

	public E_MODE mode
	{
		get;
		set;
	}

	public int limit
	{
		get;
		set;
	}

	public int petCount
	{
		get;
		set;
	}
	
	public int rndSkillZombieHP
	{
		get;
		set;
	}

	public int score
	{
		get;
		set;
	}

	public int[] step
	{
		get;
		set;
	}

	public EMission[] missionType
	{
		get;
		set;
	}

	public int[] missionCnt
	{
		get;
		set;
	}

	public bool Load(string strFile)
	{
		Debug.Log("PMapData:Load() strFile=" + strFile);

		// Returns false without throwing when the path does not resolve to a TextAsset.
		TextAsset textAsset = Resources.Load(strFile) as TextAsset;

		if (null == textAsset)
			return false;

		try
		{
			BinaryFormatter bf = new BinaryFormatter();

			// The asset text must be Base64; invalid text throws FormatException, which is caught
			// below as a failed load.
			MemoryStream ms = new MemoryStream(Convert.FromBase64String(textAsset.text));

			// Sections must be read in the order they were written. A failure in any of these
			// first four aborts the whole load.
			header = (MapFileHeader)bf.Deserialize(ms);
			tiles = (List<Tile>)bf.Deserialize(ms);
			wallVert = (List<Wall>)bf.Deserialize(ms);  //세로 벽들의 정보
			wallHori = (List<Wall>)bf.Deserialize(ms);  //가로 벽들의 정보
			// Each later section has its own empty catch, so a resource that ends early still
			// loads. A failed section keeps the field's previous value; if extSetting reads but
			// tilesLink fails, the new extSetting is kept.
			try
			{
				tail = (List<MapFileTail>)bf.Deserialize(ms);   //경로 정보
			}
			catch
			{
			}

			try
			{
				extSetting = (ExtSetting)bf.Deserialize(ms);
				tilesLink = (List<Tile>)bf.Deserialize(ms);
			}
			catch
			{
			}

			try
			{
				bombTimer = (BombTimerSetting)bf.Deserialize(ms);
			}
			catch
            {

            }

			ms.Close();
		}
		catch (Exception e)
		{
			Debug.LogError("PMapData:Load() expcetion " + strFile + e);
			return false;
		}

		// Parsing runs only after a successful deserialize; on a false return the properties keep
		// their earlier values.
		ParseHeader();
		ParseTile();

		return true;
	}

	private void ParseHeader()
	{
		width = header.tileCnt;
		height = header.tileCnt;
		limit = header.moveCnt;
		petCount = header.petCnt;

		rndSkillZombieHP = header.rndSkillZombieHP;

		score = header.score;
		// Array assignment shares the objects with header, so step, missionType and missionCnt
		// written through either side show in both.
		step = header.step;
		missionType = header.missionType;
		missionCnt = header.missionCnt;
	}

	private void ParseTile()
	{
		// createItem always has 9 entries, copied from the first 9 start-point flags.
		createItem = new bool[9];
		for (int i = 0; i < createItem.Length; i++)
		{
			createItem[i] = header.isStartPoint[i];
		}

		data = new E_TYPE[width * height];
		// Stored tiles form a 9-column grid whatever the map size, so rows and columns are capped
		// at 9 and repacked to the real width. For width 7, the cell at x 3, y 2 reads tiles[21]
		// and writes data[17].
		for( int y = 0; y < 9; ++y )
		{
			if( y >= height )
				break;

			for( int x = 0; x < 9; ++x )
			{
				if( x >= width )
					break;

				int index = y * 9 + x;
				int newIndex = y * width + x;
				// tiles needs an entry for every index read here, or the List indexer throws
				// ArgumentOutOfRangeException, which Load does not catch. Cells beyond row or
				// column 9 stay NONE, the default 0.
				data[newIndex] = (E_TYPE)tiles[index].val;
			}
		}
	}
}
