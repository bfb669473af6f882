/*
 * Plain records for decks, regions, items, rewards, missions, mail, achievements, quests,
 * rankings, friends, PvP lineups and chat lines. Each record is turned into one delimited text
 * line by ToString and filled back from such a line by SetString. The flat records join their
 * fields with '@' in a fixed order, and SetString reads them back by position with a running
 * index, so the writer and the reader must list the fields in the same order. The composite
 * records join their parts with '#' and pass each part whole to a nested record's SetString.
 * SetString throws on a short line or a non-numeric field and ignores extra trailing fields.
 */
using System;
using System.Text;
using UnityEngine;

public class DeckInfo
{
    public long uid = 0;
    public int puid = 0;
    public int deckType = 0;
    public int deckSlot = 0;
    public int heroIdx = 0;
    public int isRelease = 0;

    public DeckInfo(){}

    public void Clear()
    {
    }

    public override string ToString()
    {
		StringBuilder sb = new StringBuilder();

		// The field order here is the order SetString reads. For example, uid 10, puid 2 and the
		// rest 0 give "10@2@0@0@0@0".
		sb.AppendFormat("{0}@{1}@{2}@{3}@{4}@{5}", uid.ToString(), puid.ToString(), deckType.ToString(), deckSlot.ToString(), heroIdx.ToString(), isRelease.ToString());

        return sb.ToString();
    }

    public void SetString(string kStr)
    {
        // Split keeps empty fields, so "1@@0@0@0@0" yields an empty string that Convert.ToInt32
        // rejects with FormatException. A line with fewer than six fields throws
        // IndexOutOfRangeException after the earlier fields have already been assigned.
        string[] buf = kStr.Split('@');
        
		int count = 0;

		// uid is parsed as Int64 to match its long type. A value beyond Int32 range is accepted
		// here, but the same value in any of the int fields below throws OverflowException.
		uid = Convert.ToInt64(buf[count++]);
		puid = Convert.ToInt32(buf[count++]);
		deckType = Convert.ToInt32(buf[count++]);
		deckSlot = Convert.ToInt32(buf[count++]);
		heroIdx = Convert.ToInt32(buf[count++]);
		isRelease = Convert.ToInt32(buf[count++]);
	}
}


public class RegionInfo
{
	public int puid = 0;
    public int difficultLevel = 0;
    public int regionIdx = 0;
    public int subRegionIdx = 0;
    public int star = 0;
    public int totClearCount = 0;

    public RegionInfo()
    {
    }

    public override string ToString()
    {
		StringBuilder sb = new StringBuilder();

		// puid comes first in this record, and SetString reads the same six fields in the same
		// order.
		sb.AppendFormat("{0}@{1}@{2}@{3}@{4}@{5}", puid.ToString(), difficultLevel.ToString(), regionIdx.ToString(), subRegionIdx.ToString(), star.ToString(), totClearCount.ToString());

        return sb.ToString();
    }


    public void SetString(string kStr)
    {
        // Only the first six fields are read, so any fields after them are ignored.
        string[] buf = kStr.Split('@');
        
		int count = 0;

		puid = Convert.ToInt32(buf[count++]);
		difficultLevel = Convert.ToInt32(buf[count++]);
		regionIdx = Convert.ToInt32(buf[count++]);
		subRegionIdx = Convert.ToInt32(buf[count++]);
		star = Convert.ToInt32(buf[count++]);
		totClearCount = Convert.ToInt32(buf[count++]);
	}
}

public class ItemInfo
{
	public int puid = 0;
	public long item_uid = 0;
	public int item_index = 0;
	public int item_count = 0;
	public int level_cur = 0;
    public int enchantNum = 0;		//제련횟수
	public int exp_cur = 0;
	public int equipSlot = 0;
	public int equipHeroIdx = 0;

    public ItemInfo(){}

    public void Clear()
    {
    }

    public override string ToString()
    {
		StringBuilder sb = new StringBuilder();

		// Nine fields in a fixed order. PvpHeroInfo places six of these lines inside its
		// '#'-separated line, which works because this text contains '@' but no '#'.
		sb.AppendFormat("{0}@{1}@{2}@{3}@{4}@{5}@{6}@{7}@{8}", puid.ToString(), item_uid.ToString(), item_index.ToString(), item_count.ToString(), level_cur.ToString(), enchantNum.ToString(), exp_cur.ToString(), equipSlot.ToString(), equipHeroIdx.ToString());

        return sb.ToString();
    }

    public void SetString(string kStr)
    {
        // As in the other flat records, a missing field throws and fields past the ninth are
        // ignored.
        string[] buf = kStr.Split('@');
        
		int count = 0;
		puid = Convert.ToInt32(buf[count++]);
		// item_uid is the only Int64 field here, so a value too large for an int is accepted only
		// in this position.
		item_uid = Convert.ToInt64(buf[count++]);
		item_index = Convert.ToInt32(buf[count++]);
		item_count = Convert.ToInt32(buf[count++]);
		level_cur = Convert.ToInt32(buf[count++]);
        enchantNum = Convert.ToInt32(buf[count++]);
		exp_cur = Convert.ToInt32(buf[count++]);
		equipSlot = Convert.ToInt32(buf[count++]);
		equipHeroIdx = Convert.ToInt32(buf[count++]);
	}
}

// PayInfo 추가 현재는 다이아 가격만 사용하여 하나만 선언.
public class PayInfo
{
    public int price_type = 0;
    public int price_value = 0;

    public PayInfo() { }
}

//보상품 정보 저장 구조
public class RewardInfo
{
	public int index = 0;
	public int count = 0;
    public int star = 0;        //별의 개수
    public int level = 0;       //랜덤 아이템 레벨

    public RewardInfo(){}

    /// <summary>
    /// Every field is reset to zero, which matches the field initializers.
    /// </summary>
    public void Clear()
    {
		index = 0;
		count = 0;
        star = 0;
        level = 0;
    }

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();

		// Four fields, ordered index, count, star, level, which is the order SetString reads.
		sb.AppendFormat("{0}@{1}@{2}@{3}", index.ToString(), count.ToString(), star.ToString(), level.ToString());

		return sb.ToString();
	}

    public void SetString(string kStr)
    {
        string[] buf = kStr.Split('@');
        
		int count = 0;
		index = Convert.ToInt32(buf[count++]);
		// The field needs this. because the local running index is also named count. Without the
		// qualifier, the parsed value would overwrite the index and shift every following read.
		this.count = Convert.ToInt32(buf[count++]);
        star = Convert.ToInt32(buf[count++]);
        level = Convert.ToInt32(buf[count++]);
	}
}

public class MissionInfo
{
	public int mission_index = 0;
	public int mission_type = 0;
	public int clear_count = 0;
	public int star_count = 0;

    public MissionInfo() { }

    public override string ToString()
	{
		StringBuilder sb = new StringBuilder();

		// Four numeric fields, read back by SetString in the same order.
		sb.AppendFormat("{0}@{1}@{2}@{3}", mission_index.ToString(), mission_type.ToString(), clear_count.ToString(), star_count.ToString());

		return sb.ToString();
	}

	public void SetString(string kStr)
	{
        string[] buf = kStr.Split('@');
        
		int count = 0;
		mission_index = Convert.ToInt32(buf[count++]);
		mission_type = Convert.ToInt32(buf[count++]);
		clear_count = Convert.ToInt32(buf[count++]);
		star_count = Convert.ToInt32(buf[count++]);
	}
}

// 우편함 정보
public class MessageInfo
{
	public long uid = 0;
	public int player_uid = 0;
	public int from_uid = 0;
	public string text = string.Empty;
	public int reward_index = 0;
	public int reward_count = 0;
    public int reward_star = 0;
    public int reward_level = 0;
    public string regist_time;

	public MessageInfo(){}

	public void Clear()
	{
		uid = 0;
		player_uid = 0;
		from_uid = 0;
		text = string.Empty;
		reward_index = 0;
		reward_count = 0;
        reward_star = 0;
        reward_level = 0;
        regist_time = string.Empty;
    }

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();

        // Only text may contain '@'. SetString finds the fields after it by counting from the end
        // of the line, so an '@' inside regist_time would shift them.
        sb.AppendFormat("{0}@{1}@{2}@{3}@{4}@{5}@{6}@{7}@{8}", uid.ToString(), player_uid.ToString(), from_uid.ToString(), text.ToString(), reward_index.ToString(), reward_count.ToString(), reward_star.ToString(), reward_level.ToString(), regist_time.ToString());

		return sb.ToString();
	}

	public void SetString(string kStr)
	{
        string[] buf = kStr.Split('@');
        
		int count = 0;
		// Positional parse: text starts at the fourth field and runs up to the last five fields.
		uid = Convert.ToInt64(buf[count++]);
		player_uid = Convert.ToInt32(buf[count++]);
		from_uid = Convert.ToInt32(buf[count++]);
		// With three leading fields and five trailing ones, text spans Length - 8 pieces. For
		// example, "1@2@3@hi@there@4@5@6@7@T" splits into 10 pieces, and text becomes "hi@there".
		// A line with fewer than eight pieces gives a negative count, and Join throws
		// ArgumentOutOfRangeException.
		text = string.Join("@", buf, count, buf.Length - 8);
		// The index jumps to the last five pieces rather than continuing after text. In the
		// example above it becomes 5, so reward_index reads "4" and regist_time reads "T".
		count = buf.Length - 5;
		reward_index = Convert.ToInt32(buf[count++]);
		reward_count = Convert.ToInt32(buf[count++]);
        reward_star = Convert.ToInt32(buf[count++]);
        reward_level = Convert.ToInt32(buf[count++]);
        // regist_time is kept as the raw string, with no parsing.
        regist_time = (buf[count++]);
	}
}

//업적 정보 
public class AchieveInfo
{
	public int player_uid = 0;
	public int index = 0;
	public int value_max = 0;
	public int value_cur = 0;
	public int reward_ok = 0;
    public string sRequest_time = "0";

    public AchieveInfo(){}

	public void Clear()
	{
		player_uid = 0;
		index = 0;
		value_max = 0;
		value_cur = 0;
		reward_ok = 0;
        sRequest_time = "0";
    }

    public bool IsEnd()
	{
		// The check uses >=, so a record with value_max 0 counts as ended at once. With cur 3 and
		// max 5 it is not ended; with cur 5 and max 5 it is.
		if( value_cur >= value_max ) return true;

		return false;
	}

    public bool IsReward()
    {
        // Any nonzero reward_ok counts as rewarded, not only 1.
        if (reward_ok != 0) return true;

        return false;
    }


    public override string ToString()
	{
		StringBuilder sb = new StringBuilder();

		// sRequest_time is written as it is and defaults to "0", so a freshly cleared record still
		// produces six fields.
		sb.AppendFormat("{0}@{1}@{2}@{3}@{4}@{5}", player_uid.ToString(), index.ToString(),value_max.ToString(), value_cur.ToString(), reward_ok.ToString(), sRequest_time);

        return sb.ToString();
	}

	public void SetString(string kStr)
	{
        string[] buf = kStr.Split('@');
        
		int count = 0;
		player_uid = Convert.ToInt32(buf[count++]);
		index = Convert.ToInt32(buf[count++]);
		value_max = Convert.ToInt32(buf[count++]);
		value_cur = Convert.ToInt32(buf[count++]);
		reward_ok = Convert.ToInt32(buf[count++]);
        // The time is copied as a string with no conversion, so any text without '@' round-trips.
        sRequest_time = buf[count++];
    }
}

//퀘스트 정보 
public class QuestInfo
{
	public int player_uid = 0;
	public int index = 0;
	public int open_is = 0;			//활성화상태
	public int reward_ok = 0;		//보상완료여부
    public string sRequest_time = "0";

    public QuestInfo(){}

	public void Clear()
	{
		player_uid = 0;
		index = 0;
		open_is = 0;
		reward_ok = 0;
        sRequest_time = "0";
	}

    public override string ToString()
	{
		StringBuilder sb = new StringBuilder();

		// Five fields, ending with the raw sRequest_time string, read back in the same order.
		sb.AppendFormat("{0}@{1}@{2}@{3}@{4}", player_uid.ToString(), index.ToString(), open_is.ToString(), reward_ok.ToString(), sRequest_time);

        return sb.ToString();
	}

	public void SetString(string kStr)
	{
        string[] buf = kStr.Split('@');
        
		int count = 0;
		player_uid = Convert.ToInt32(buf[count++]);
		index = Convert.ToInt32(buf[count++]);
		open_is = Convert.ToInt32(buf[count++]);
		reward_ok = Convert.ToInt32(buf[count++]);
        // open_is and reward_ok are stored as parsed ints. Nothing in this record interprets them.
        sRequest_time = buf[count++];
    }
}

//랭킹테이블 
public class TowerRankInfo
{
	public int player_uid = 0;
	public string nickname = string.Empty;
	public int rank_num = 0;
	public int rank_point = 0;		//별갯수저장, 



    public TowerRankInfo(){}

	public void Clear()
	{
		player_uid = 0;
		nickname = string.Empty;
		rank_num = 0;
		rank_point = 0;
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();

		// nickname sits between numeric fields, so it must not contain '@'. If it did, rank_num
		// and rank_point would be read from the wrong pieces.
		sb.AppendFormat("{0}@{1}@{2}@{3}", player_uid.ToString(), nickname.ToString(), rank_num.ToString(), rank_point.ToString());

		return sb.ToString();
	}

	public void SetString(string kStr)
	{
        string[] buf = kStr.Split('@');
        
		int count = 0;
		player_uid = Convert.ToInt32(buf[count++]);
		// The nickname is copied as-is, so an empty nickname round-trips as an empty field.
		nickname = buf[count++];
		rank_num = Convert.ToInt32(buf[count++]);
		rank_point = Convert.ToInt32(buf[count++]);
	}
}

//각종 이벤트에서 친구(랜덤으로뽑힌) 데이터 
//이벤트 Pvp, Hero, 시간왜곡
public class FriendInfo
{
	public int player_uid = 0;
    public string name = string.Empty;
	public int iconIdx = 0;
    public string sLastDateTime;
	
	//히어로레벨
	public int level_cur = 0;

	/// <summary>
	/// The hero record is created with the instance, which lets Clear and SetString call into it
	/// directly.
	/// </summary>
	public HeroInfo kHeroInfo = new HeroInfo();

    public FriendInfo(){}

	public void Clear()
	{
		player_uid = 0;
        name = string.Empty;
		iconIdx = 0;
        sLastDateTime = string.Empty;

		level_cur = 0;

		kHeroInfo.Clear();
	}


	public override string ToString()
	{
		// The outer separator is '#'. The hero's own line goes into the sixth field, and the
		// layout holds only while neither name nor that hero line contains '#'.
		StringBuilder sb = new StringBuilder();

        //프로필이미지와 마지막접속순으로 설정후 백업후 돌아와보니 보기싫어서 헤더파일을 @에서 #으로 변경함
        sb.AppendFormat("{0}#{1}#{2}#{3}#{4}#{5}", player_uid.ToString(), name.ToString(), iconIdx.ToString(), sLastDateTime.ToString(), level_cur.ToString(),
			kHeroInfo.ToString());

        return sb.ToString();
	}

	public void SetString(string kStr)
	{
        // Splitting on '#' leaves the hero's text intact in one piece, which is then handed whole
        // to HeroInfo.SetString.
        string[] buf = kStr.Split('#');
       
		int count = 0;
		player_uid = Convert.ToInt32(buf[count++]);
        name = buf[count++];

        iconIdx = Convert.ToInt32(buf[count++]);
        sLastDateTime = buf[count++];

		level_cur = Convert.ToInt32(buf[count++]);

		// The sixth piece must exist, or this throws IndexOutOfRangeException after the earlier
		// fields have been assigned.
		kHeroInfo.SetString(buf[count++]);
	}
}


//레이드 전투에 참여한 친구 or 지원정보
public class RaidFriendInfo
{
	public int player_uid = 0;
    public string name = string.Empty;
	public int iconIdx = 0;
    public string sLastDateTime;
	
	//히어로레벨
	public int level_cur = 0;

	/// <summary>
	/// Four hero slots, serialized in the fixed order 1 to 4 after the five player fields.
	/// </summary>
	public HeroInfo kHeroInfo1 = new HeroInfo();
	public HeroInfo kHeroInfo2 = new HeroInfo();
	public HeroInfo kHeroInfo3 = new HeroInfo();
	public HeroInfo kHeroInfo4 = new HeroInfo();

    public RaidFriendInfo(){}

	public void Clear()
	{
		player_uid = 0;
        name = string.Empty;
		iconIdx = 0;
        sLastDateTime = string.Empty;

		level_cur = 0;

		kHeroInfo1.Clear();
		kHeroInfo2.Clear();
		kHeroInfo3.Clear();
		kHeroInfo4.Clear();
	}

	public override string ToString()
	{
		// Nine '#' fields: five player fields, then four hero lines.
		StringBuilder sb = new StringBuilder();

        //프로필이미지와 마지막접속순으로 설정후 백업후 돌아와보니 보기싫어서 헤더파일을 @에서 #으로 변경함
        sb.AppendFormat("{0}#{1}#{2}#{3}#{4}#{5}#{6}#{7}#{8}", player_uid.ToString(), name.ToString(), iconIdx.ToString(), sLastDateTime.ToString(), level_cur.ToString(), kHeroInfo1.ToString(), kHeroInfo2.ToString(), kHeroInfo3.ToString(), kHeroInfo4.ToString());

        return sb.ToString();
	}

	public void SetString(string kStr)
	{
        string[] buf = kStr.Split('#');
        
		int count = 0;
		player_uid = Convert.ToInt32(buf[count++]);
        name = buf[count++];

        iconIdx = Convert.ToInt32(buf[count++]);
        sLastDateTime = buf[count++];
		level_cur = Convert.ToInt32(buf[count++]);

		// Each hero piece is parsed by its own SetString, so a bad hero line throws after the
		// player fields have been set.
		kHeroInfo1.SetString(buf[count++]);
		kHeroInfo2.SetString(buf[count++]);
		kHeroInfo3.SetString(buf[count++]);
		kHeroInfo4.SetString(buf[count++]);
	}
}

public class PvpHeroList
{
	public int player_uid = 0;
    public string name = string.Empty;
	public int iconIdx = 0;
    public string sLastDateTime;
	
	//히어로레벨
	public int level_cur = 0;

	/// <summary>
	/// Three hero slots. The line layout is the same as RaidFriendInfo's but with one hero fewer.
	/// </summary>
	public HeroInfo kHeroInfo1 = new HeroInfo();
	public HeroInfo kHeroInfo2 = new HeroInfo();
	public HeroInfo kHeroInfo3 = new HeroInfo();

    public PvpHeroList(){}

	public void Clear()
	{
		player_uid = 0;
        name = string.Empty;
		iconIdx = 0;
        sLastDateTime = string.Empty;

		level_cur = 0;

		kHeroInfo1.Clear();
		kHeroInfo2.Clear();
		kHeroInfo3.Clear();
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();

        //프로필이미지와 마지막접속순으로 설정후 백업후 돌아와보니 보기싫어서 헤더파일을 @에서 #으로 변경함
        sb.AppendFormat("{0}#{1}#{2}#{3}#{4}#{5}#{6}#{7}", player_uid.ToString(), name.ToString(), iconIdx.ToString(), sLastDateTime.ToString(), level_cur.ToString(), kHeroInfo1.ToString(), kHeroInfo2.ToString(), kHeroInfo3.ToString());

        return sb.ToString();
	}

	public void SetString(string kStr)
	{
        // Eight '#' pieces are expected. A line with only two heroes throws when the third slot is
        // read.
        string[] buf = kStr.Split('#');
        
		int count = 0;
		player_uid = Convert.ToInt32(buf[count++]);
        name = buf[count++];

        iconIdx = Convert.ToInt32(buf[count++]);
        sLastDateTime = buf[count++];
		level_cur = Convert.ToInt32(buf[count++]);

		kHeroInfo1.SetString(buf[count++]);
		kHeroInfo2.SetString(buf[count++]);
		kHeroInfo3.SetString(buf[count++]);
	}
}

//pvp배치 셋팅시에는 이것만 보내줍니다.
public class PvpHeroInfo
{
	public HeroInfo kHeroInfo = new HeroInfo();
	
	public ItemInfo kItemInfo1 = new ItemInfo();
	public ItemInfo kItemInfo2 = new ItemInfo();
	public ItemInfo kItemInfo3 = new ItemInfo();
	public ItemInfo kItemInfo4 = new ItemInfo();
	public ItemInfo kItemInfo5 = new ItemInfo();
	public ItemInfo kItemInfo6 = new ItemInfo();

    public PvpHeroInfo() {}

	public void Clear()
	{
		kHeroInfo.Clear();

		kItemInfo1.Clear();
		kItemInfo2.Clear();
		kItemInfo3.Clear();
		kItemInfo4.Clear();
		kItemInfo5.Clear();
		kItemInfo6.Clear();
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();

		// One hero line followed by six item lines, seven '#' fields in all. Each item line
		// carries its own nine '@' fields.
		sb.AppendFormat("{0}#{1}#{2}#{3}#{4}#{5}#{6}", kHeroInfo.ToString(), kItemInfo1.ToString(), kItemInfo2.ToString(), kItemInfo3.ToString(), 
			kItemInfo4.ToString(), kItemInfo5.ToString(), kItemInfo6.ToString());

        return sb.ToString();
	}

	public void SetString(string kStr)
	{
        string[] buf = kStr.Split('#');
        
		int count = 0;
		// The first piece goes to the hero and the next six fill item slots 1 to 6 in order. Any
		// piece after the seventh is ignored.
		kHeroInfo.SetString(buf[count++]);

		kItemInfo1.SetString(buf[count++]);
		kItemInfo2.SetString(buf[count++]);
		kItemInfo3.SetString(buf[count++]);
		kItemInfo4.SetString(buf[count++]);
		kItemInfo5.SetString(buf[count++]);
		kItemInfo6.SetString(buf[count++]);
	}
}


//랭킹테이블 
public class PvpRankInfo
{
	public int player_uid = 0;
	public string nickname = string.Empty;
	public int rank_num = 0;
	public int rank_point = 0;



    public PvpRankInfo(){}

	public void Clear()
	{
		player_uid = 0;
		nickname = string.Empty;
		rank_num = 0;
		rank_point = 0;
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();

		// Same layout as TowerRankInfo: nickname must contain no '@' for the rank fields to parse
		// back.
		sb.AppendFormat("{0}@{1}@{2}@{3}", player_uid.ToString(), nickname.ToString(), rank_num.ToString(), rank_point.ToString());

		return sb.ToString();
	}

	public void SetString(string kStr)
	{
        string[] buf = kStr.Split('@');
        
		int count = 0;
		player_uid = Convert.ToInt32(buf[count++]);
		nickname = buf[count++];
		rank_num = Convert.ToInt32(buf[count++]);
		rank_point = Convert.ToInt32(buf[count++]);
	}
}

//Peer to peer 채팅시 사용하는 구조
public class ChattingInfo
{
	public string head = string.Empty;
	public string message = string.Empty;

    public ChattingInfo(){}

	public void Clear()
	{
		head = string.Empty;
		message = string.Empty;
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();

		// head must contain no '@' to round-trip, while message may contain '@' because SetString
		// splits only once.
		sb.AppendFormat("{0}@{1}", head.ToString(), message.ToString());

		return sb.ToString();
	}

	/// <summary>
	/// The line is split at the first '@' only, so the message keeps any further '@'. A
	/// line with no '@' throws IndexOutOfRangeException.
	/// </summary>
	public void SetString(string kStr)
	{
        string[] buf = kStr.Split(new char[] { '@' }, 2);
        
		int count = 0;
		head = buf[count++];
		message = buf[count++];
	}
}
