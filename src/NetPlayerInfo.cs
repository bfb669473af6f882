/*
 * Converts the player record to a single '@'-joined line and back. ToString writes the fields in
 * declaration order, and SetString reads them back with a running index in that same order. Clear
 * resets the record by passing a fresh instance through both, so the defaults come from the field
 * initialisers and are not listed again.
 */
using System;

/// <summary>
/// The player's record in the player blob, written as 37 '@'-separated fields in the order of
/// ToString. SetString reads them back in the same order, so both must change together. Reset
/// times are 64-bit, the rest 32-bit, nickName and storeHeroList text (with no '@').
/// </summary>
public class NetPlayerInfo
{
    public int puid = 0;
    /// <summary>
    /// Written as is, so an '@' inside it becomes an extra part and every later field is read one
    /// place off.
    /// </summary>
    public string nickName = string.Empty;
    public int iconIdx = 0;
    public int level = 0;
    public int exp = 0;
    public int battleTicket = 0;
    public int coin = 0;
    public int cashFree = 0;
    public int cashPaid = 0;
    public int skillPoint = 0;
    public int soulstone = 0;
    public int attendanceMonth = 0;
    public int attendanceDay = 0;
    public int attendance = 0;
    public string storeHeroList = string.Empty;     // "idx;idx;"
    public int storeCashPurchased = 0;
    public int darkAreaCount = 0;
    public int darkAreaDay = 0;
    public int selectedDeck = 0;
    /// <summary>
    /// The seven reset times are the only 64-bit fields, sitting at indexes 19 to 25 counting from
    /// 0.
    /// </summary>
    public long storeHeroResetTime = 0;
    public long storeSoulStoneResetTime = 0;
    public long storeSkillPointResetTime = 0;
    public long storeEquipResetTime = 0;
    public long storeStoneResetTime = 0;
    public long storeTicketResetTime = 0;
    public long storeCoinResetTime = 0;
    public int quest_cur = 0;
    public int tower_cur = 0;
    public int tower_max = 0;
    public int tower_point = 0;
    public int tower_coin = 0;
    public int ticket_dungeon = 0;
    public int ticket_tower = 0;
    public int ticket_raid = 0;
    public int ticket_pvp = 0;
    public int dungeon_cur = 0;
    public int dungeon_max = 0;

    // Every field back to its default.
    public void Clear()
    {
        // A default instance yields "0@@0@0…", with empty parts at index 1 and 14 and zeros
        // elsewhere, and this parses back cleanly.
        SetString(new NetPlayerInfo().ToString());
    }

    public override string ToString()
    {
        // Index 0 is puid, 14 is storeHeroList, 18 is selectedDeck and 36 is dungeon_max; any
        // field inserted here shifts every later index.
        return string.Join("@", new string[] {
            puid.ToString(), nickName, iconIdx.ToString(), level.ToString(), exp.ToString(),
            battleTicket.ToString(), coin.ToString(), cashFree.ToString(), cashPaid.ToString(),
            skillPoint.ToString(), soulstone.ToString(),
            attendanceMonth.ToString(), attendanceDay.ToString(), attendance.ToString(),
            storeHeroList, storeCashPurchased.ToString(), darkAreaCount.ToString(), darkAreaDay.ToString(),
            selectedDeck.ToString(),
            storeHeroResetTime.ToString(), storeSoulStoneResetTime.ToString(), storeSkillPointResetTime.ToString(),
            storeEquipResetTime.ToString(), storeStoneResetTime.ToString(), storeTicketResetTime.ToString(),
            storeCoinResetTime.ToString(),
            quest_cur.ToString(), tower_cur.ToString(), tower_max.ToString(), tower_point.ToString(), tower_coin.ToString(),
            ticket_dungeon.ToString(), ticket_tower.ToString(), ticket_raid.ToString(), ticket_pvp.ToString(),
            dungeon_cur.ToString(), dungeon_max.ToString() });
    }

    /// <summary>
    /// Fields are read by position; fewer than 37 throws IndexOutOfRangeException and a
    /// non-numeric number field throws FormatException.
    /// </summary>
    public void SetString(string kStr)
    {
        // Split keeps empty parts, so an empty nickName or storeHeroList still holds its slot;
        // parts beyond the 37th are never read.
        string[] buf = kStr.Split('@');

        // Goes up by one per field and reaches 37 after the last read.
        int count = 0;

        // Fields are assigned one by one, so a throw partway leaves the earlier fields overwritten
        // and the later ones unchanged.
        puid = Convert.ToInt32(buf[count++]);
        nickName = buf[count++];
        iconIdx = Convert.ToInt32(buf[count++]);
        level = Convert.ToInt32(buf[count++]);
        exp = Convert.ToInt32(buf[count++]);
        battleTicket = Convert.ToInt32(buf[count++]);
        coin = Convert.ToInt32(buf[count++]);
        cashFree = Convert.ToInt32(buf[count++]);
        cashPaid = Convert.ToInt32(buf[count++]);
        skillPoint = Convert.ToInt32(buf[count++]);
        soulstone = Convert.ToInt32(buf[count++]);
        attendanceMonth = Convert.ToInt32(buf[count++]);
        attendanceDay = Convert.ToInt32(buf[count++]);
        attendance = Convert.ToInt32(buf[count++]);
        // Kept as raw text; its ';'-separated idx list is not split here.
        storeHeroList = buf[count++];
        storeCashPurchased = Convert.ToInt32(buf[count++]);
        darkAreaCount = Convert.ToInt32(buf[count++]);
        darkAreaDay = Convert.ToInt32(buf[count++]);
        selectedDeck = Convert.ToInt32(buf[count++]);
        // Parsed as 64-bit. The 32-bit fields use ToInt32, which throws OverflowException for
        // values outside the int range.
        storeHeroResetTime = Convert.ToInt64(buf[count++]);
        storeSoulStoneResetTime = Convert.ToInt64(buf[count++]);
        storeSkillPointResetTime = Convert.ToInt64(buf[count++]);
        storeEquipResetTime = Convert.ToInt64(buf[count++]);
        storeStoneResetTime = Convert.ToInt64(buf[count++]);
        storeTicketResetTime = Convert.ToInt64(buf[count++]);
        storeCoinResetTime = Convert.ToInt64(buf[count++]);
        quest_cur = Convert.ToInt32(buf[count++]);
        tower_cur = Convert.ToInt32(buf[count++]);
        tower_max = Convert.ToInt32(buf[count++]);
        tower_point = Convert.ToInt32(buf[count++]);
        tower_coin = Convert.ToInt32(buf[count++]);
        ticket_dungeon = Convert.ToInt32(buf[count++]);
        ticket_tower = Convert.ToInt32(buf[count++]);
        ticket_raid = Convert.ToInt32(buf[count++]);
        ticket_pvp = Convert.ToInt32(buf[count++]);
        dungeon_cur = Convert.ToInt32(buf[count++]);
        // Index 36 is the last field read.
        dungeon_max = Convert.ToInt32(buf[count++]);
    }
}
