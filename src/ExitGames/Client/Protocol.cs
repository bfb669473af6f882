namespace ExitGames.Client
{

    /// <summary>서버로 보내는 코드</summary>
    public enum MyOperationCode : byte
    {
        /// <summary>
        /// Codes go out as a byte, so values must stay at 255 or below. Login therefore equals 3,
        /// and inserting a member shifts every implicit code after it.
        /// </summary>
        MyOperationCode1 = 1,
        MyOperationCode2,

        Login,
        Logout,

        BroadCast_msg,

        /// <summary>
        /// Pinned to 6, so BroadCast_msg at 5 must stay directly before it.
        /// </summary>
        MasterRequest = 6,

        /// <summary>
        /// Account operations start at 10.
        /// </summary>
        PlayerCreate = 10,
        PlayerRemove,
        PlayerNameCheck,
        PlayerMarketID, // 유저 마켓아이디 연동

        /// <summary>
        /// Player info operations start at 20. PlayerInfo_set_value falls on 29.
        /// </summary>
        PlayerInfo = 20,
        PlayerInfo_set,
        PlayerInfo_set_marketid,    // 유저 마켓아이디 연동
        PlayerInfo_set_stamina,     // 우정 포인트

        PlayerInfo_set_money,       // 재화 갱신 ( 코인, 캐쉬, 전투 티켓, 스킬포인트 ) 
        PlayerInfo_set_darkarea,
        PlayerInfo_set_herolist,    // 덱 갱신   
        PlayerInfo_set_resettime,   // 무료 상품 리셋 기능   
        PlayerInfo_set_soulstone,   // 영혼석 갱신  
        PlayerInfo_set_value,       // 특정 재화 갱신 (우정포인트, vip 포인트, ...)


        /// <summary>
        /// Hero operations start at 30. Every later code follows implicitly, so new codes should be
        /// added at the end.
        /// </summary>
        HeroInfo_create = 30,   // 영웅 생성( 캐릭터 뽑는 부분 )
        HeroInfo_update,        // 영웅 정보 갱신( 레벨업, 스타업 )
        HeroInfo_remove,        // 영웅 UID 제거( 판매 )

        Deck_set,               // 로비 덱 셋팅

        ItemInfo_create,        // 아이템 생성( 상점 또는 승급석 )
        ItemInfo_update,        // 아이템 갱신( 강화, 장착, 해제 )
        ItemInfo_remove,        // 아이템 제거( 판매 )

        MissionList,
        MissionStart,

        MissionReward,

        QuestList,

        ShopBuy,
        PShopBuy,

        MessageList,
        MessageReward,

        MessageCount,   // 미확인 우편 갯수

        AchieveList,            //업적 리스트
        AchieveValueAdd,          // 업적 갱신 1,2,3,4,5
        AchieveReward,
        AchieveCount,           //미확인 업적 갯수

        LoginReward,            // 연속 출석 보상

        Tower_start,        // 바벨탑 시작            
        Tower_reward,       // 바벨탑 보상            
        Tower_rank_list,    // 바벨탑 랭킹    
        Tower_rank_clear,   // 바벨탑 클리어 시간            
        Tower_store_buy,    // 바벨탑 상점 구매            

        FriendCurList,          // 친구 목록
        FriendReqList,          // 요청 받은 친구 목록
        FriendRecommendList,    // 친구 추천 - 2019.08.14(미사용)
        FriendSearch,           // 친구 검색 (닉네임으로 검색했을때)
        FriendRequest,          // 친구 요청
        FriendResponse,         // 친구 요청에 대한 응답
        FriendDelete,           // 친구 삭제

        /// <summary>
        /// A single request either creates a raid room or joins one that already exists.
        /// </summary>
        RaidRequest,            // 레이드 방 생성 요청 ( 방이 없을 경우 방 생성, 방이 있을 경우 참여 )        
        RaidResult,             // 레이드 방에 대한 전투 결과

        RaidFriendList,         // 레이드 친구 목록 - 2019.08.14(미사용)
        RaidFriendSelect,       // 레이드 친구(도움받기) - 2019.08.14(미사용)
        RaidMissionSet,         // 레이드 미션 설정 - 2019.08.14(미사용)
        Pvp_start,              // Pvp 시작
        Pvp_hero_list,          // Pvp 상대 영웅 리스트
        Pvp_hero_select,        // Pvp 상대 영웅 선택
        Pvp_reward,             // Pvp 보상
        Pvp_rank_list,          // Pvp 순위
        Pvp_rank_clear,         // Pvp 기록 

        Dungeon_start,          // 던전 시작
        Dungeon_reward,         // 던전 보상
        Dungeon_reset,          // 던전 초기화

        PlayerInfoByName,       // 닉네임으로 플레이어 정보 가져오기

        MessageSend,            // 메세지 보내기( 개인 )
        MessageSendAll,         // 메세지 보내기( 전체 )

        ServerNotice,           // 서버 공지

        /// <summary>
        /// Last implicit code. The list should stay well under the byte limit of 255.
        /// </summary>
        CouponReward,           // 쿠폰 보상
    }

    /// <summary>
    /// Parameter keys are sent as bytes.
    /// </summary>
    public enum MyParameterCode : byte
    {
        MyParameterCode0 = 0,
        MyParameterCode1 = 1,

        // Reply keys: the result at 0, then the values at 1, 2, 3.
        RESULT = 0,
        BATTLE_INFO_1,
        BATTLE_INFO_2,
        BATTLE_INFO_3,
    }

    /// <summary>서버에서 보내는 코드</summary>
    public enum MyEventCode : int
    {
        /// <summary>
        /// The event codes are declared as int but are received as a byte in EventCallback, so they
        /// must stay at 255 or below.
        /// </summary>
        MyEventCode1 = 1,
        MyEventCode2 = 2,

        /// <summary>
        /// Consolidated player info events follow implicitly from 31 to 40, and ServerNotice is 41.
        /// </summary>
        BroadCast_notice = 30,

        PlayerInfo_time,        // 통합
        PlayerInfo_level,       // 통합
        PlayerInfo_money,       // 통합
        PlayerInfo_hero,        // 통합
        PlayerInfo_item,        // 통합
        PlayerInfo_shop,        // 통합
        PlayerInfo_mission,     // 통합
        PlayerInfo_message,     // 통합
        PlayerInfo_friend_cur,  // 통합 - 친구목록
        PlayerInfo_friend_req,  // 통합 - 요청받은 친구목록

        ServerNotice,           // 서버 공지 등록(통합)

        /// <summary>
        /// Pinned to 100 to stay clear of the implicit run above.
        /// </summary>
        MyEventCode100 = 100,
    }
}
