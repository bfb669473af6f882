/// <summary>
/// Item codes in numeric blocks: currencies start at 80000 and consumables at 81001, each closed by
/// an end marker, and RingOfPower stands alone at 82001.
/// </summary>
public enum eItemCode {
    //재화
    cash = 80000, //캐쉬
    coin, //코인
    vipp, //vip포인트
    player_exp, //유저 경험치
    BattleTicket,
    SkillPoint,
    SoulStone,
    TowerCoin,
    TowerPoint,
    TicketDungeon,
    TicketTower,
    TicketRaid,
    TicketPvp,
    /// <summary>
    /// end_stat is 80013, one past TicketPvp at 80012.
    /// </summary>
    end_stat,
    //소비 아이템
    ExpPortion1 = 81001,
    ExpPortion2,
    ExpPortion3,
    EnchantStone1,
    EnchantStone2,
    EnchantStone3,
    EnchantStone4,
    EnchantStone5,
    LuckStone1,
    LuckStone2,
    LuckStone3,
    LuckStone4,
    LuckStone5,
    /// <summary>
    /// The order follows the numbers, not the names, so ExpPortion4 is 81014 and end_consum is
    /// 81018.
    /// </summary>
    ExpPortion4,
    ExpPortion5,
    RaidBox,
    ExpPortion6,
    end_consum,

    RingOfPower = 82001
}
