/*
 * Turns integer type codes into display strings for the UI. Most methods look up localized text by
 * ID through CGameTable.Instance.Get_text, while the image-name methods return fixed sprite names,
 * and secondsToMinSec formats a duration. The class keeps no state, so its methods can be called
 * in any order through the GlobalSingleton instance.
 */
using UnityEngine;

public class Common : GlobalSingleton<Common> {
	/// <summary>
	/// Checks the codes one by one in an if-chain. Codes 12 to 15, and any other code not listed,
	/// return the literal "SceneName" instead of a table lookup. Code 8 uses the same text ID,
	/// 1200, as topbar case 5.
	/// </summary>
	public string sceneTypeToString( int sceneType ) {
		if( sceneType == 0 )
			return CGameTable.Instance.Get_text(1017); // 광장
		else if( sceneType == 5 )
			return CGameTable.Instance.Get_text(1018); // 장비제작
		else if( sceneType == 3 )
			return CGameTable.Instance.Get_text(1019); // 던전선택
		else if( sceneType == 1 )
			return CGameTable.Instance.Get_text(1006); // 스테이지
		else if( sceneType == 2 )
			return CGameTable.Instance.Get_text(1011); //'종말의 세계 몬스터'
		else if( sceneType == 4 )
			return CGameTable.Instance.Get_text(1005);
		else if( sceneType == 6 )
			return CGameTable.Instance.Get_text(1010); // '자유라이드'
		else if( sceneType == 7 )
			return CGameTable.Instance.Get_text(1008); // 보스처치
		else if( sceneType == 8 )
			return CGameTable.Instance.Get_text(1200); // 상점
		else if( sceneType == 9 )
			return CGameTable.Instance.Get_text(1013); // 공개구인
		else if( sceneType == 10 )
			return CGameTable.Instance.Get_text(1014); // 빠른도전
		else if( sceneType == 11 )
			return CGameTable.Instance.Get_text(1015); // 이벤트던전
		else if( sceneType == 16 )
			return CGameTable.Instance.Get_text(1009); // 몬스터 사냥터
		else
			return "SceneName";
	}
	
	/// <summary>
	/// Code 11 has no case, so it falls to default and returns the literal "TopTitle", as do
	/// negative or larger codes.
	/// </summary>
	public string topbarTitleToString(int topbarType) {
		switch(topbarType) {
			case 0:
			return CGameTable.Instance.Get_text(1020); // 광장
			case 1:
			return CGameTable.Instance.Get_text(1021); // 업적
			case 2:
			return CGameTable.Instance.Get_text(1022); // 우편함
			case 3:
			return CGameTable.Instance.Get_text(1023); // 던전선택
			case 4:
			return CGameTable.Instance.Get_text(1024);
			case 5:
			return CGameTable.Instance.Get_text(1200); // 상점
			case 6:
			return CGameTable.Instance.Get_text(1025); // 자유라이드
			case 7:
			return CGameTable.Instance.Get_text(1026); // 보스처치
			case 8:
			return CGameTable.Instance.Get_text(1027); // 보석마프를 찾아라
			case 9:
			return CGameTable.Instance.Get_text(1028); // 몬스터 전멸시키기
			case 10:
			return CGameTable.Instance.Get_text(1029); // 2D 사냥터
			case 12:
			return CGameTable.Instance.Get_text(1030); // 인연&모험노트
			case 13:
			return CGameTable.Instance.Get_text(2133); // 장비베이스 제작
			default:
				return "TopTitle";
		}
	}
	
	/// <summary>
	/// Any code outside 1 to 5, including 0 and negatives, returns text 1036. Unknown attributes
	/// therefore still show a real label rather than a placeholder.
	/// </summary>
	public string attrTypeToString(int attrType) {
		switch(attrType){
			case 1:
				return CGameTable.Instance.Get_text(1031); // 파워
			case 2:
				return CGameTable.Instance.Get_text(1032); // 인내
			case 3:
				return CGameTable.Instance.Get_text(1033); // 지력
			case 4:
				return CGameTable.Instance.Get_text(1034); // 용기
			case 5:
				return CGameTable.Instance.Get_text(1035); // 조화
			default:
				return CGameTable.Instance.Get_text(1036); // 무속성
		}
	}
	
	/// <summary>
	/// Uses the same 1 to 5 range as attrTypeToString and falls back to "attr_0", so the label and
	/// the icon fall back together.
	/// </summary>
	public string attrTypeToImageName(int attrType) {
		switch(attrType) {
		case 1:
			return "attr_1";
		case 2:
			return "attr_2";
		case 3:
			return "attr_3";
		case 4:
			return "attr_4";
		case 5:
			return "attr_5";
		default:
			return "attr_0";
		}
	}

	/// <summary>
	/// The default returns the same text as case 1. An unknown job shows as job 1, matching the
	/// "job_1" fallback in jobTypeToImageName.
	/// </summary>
	public string jobTypeToString(int type) {
		switch(type) {
			case 1:
				return CGameTable.Instance.Get_text(2120); // 파이터
			case 2:
				return CGameTable.Instance.Get_text(2121); // 법사
			case 3:
				return CGameTable.Instance.Get_text(2122); // 사냥꾼
			default:
				return CGameTable.Instance.Get_text(2120);
		}
	}

	public string jobTypeToImageName(int type) {
		switch(type) {
			case 1:
				return "job_1";
			case 2:
				return "job_2";
			case 3:
				return "job_3";
			default:
				return "job_1";
		}
	}
	
	/// <summary>
	/// The cases are listed out of numeric order (7 before 6, 13 before 12); switch order does not
	/// affect the result. The text IDs do not rise in step with the codes: 6 gives 1044, 7 gives
	/// 1043, 12 gives 1050 and 13 gives 1049.
	/// </summary>
	public string itemBasicAbilityToString(int abilityType) {
		switch(abilityType) {
		case 1:
			return CGameTable.Instance.Get_text(1038); // 공격력
		case 2:
			return CGameTable.Instance.Get_text(1039); // 치명타확률 
		case 3:
			return CGameTable.Instance.Get_text(1040); // 치명타피해
		case 4:
			return CGameTable.Instance.Get_text(1041); // 공격속도
		case 5:
			return CGameTable.Instance.Get_text(1042); // 보유 호퍼스톤 개수
		case 7:
			return CGameTable.Instance.Get_text(1043); // 보유 몬스터 개수
		case 6:
			return CGameTable.Instance.Get_text(1044); // 보유 경험치 
		case 8:
			return CGameTable.Instance.Get_text(1045); // 보유 재화
		case 9:
			return CGameTable.Instance.Get_text(1046); // 획득하는 경험치
		case 10:
			return CGameTable.Instance.Get_text(1047); // 획득하는 재화
		case 11:
			return CGameTable.Instance.Get_text(1048); // 특정 몬스터보스 2배피해
		case 13:
			return CGameTable.Instance.Get_text(1049); // 체력 회복력
		case 12:
			return CGameTable.Instance.Get_text(1050); // 체력
		case 14:
			return CGameTable.Instance.Get_text(1051); // 추가 이동속도
		case 15:
			return CGameTable.Instance.Get_text(1052); // 온라인 보석 획득
		case 16:
			return CGameTable.Instance.Get_text(1053); // 재화획득 보너스
		default:
			return CGameTable.Instance.Get_text(1054); // 없음
		}
	}

	/// <summary>
	/// Both parts are truncated by the int casts, not rounded. For example, 125.7 gives min 2.095
	/// and remainSec 5.7, so the result is "02 : 05". Minutes are not capped: 6000 gives "100 :
	/// 00".
	/// </summary>
	public string secondsToMinSec(float sec) {
		float min = sec / 60;
		float remainSec = sec % 60;

		string minStr = string.Empty + (int)min;
		// The padding test uses the float before truncation. For min 9.99, (int) gives 9 and the
		// result is "09".
		if(min < 10) {
			minStr = "0" + (int)min;
		}

		string secStr = string.Empty + (int)remainSec;
		if(remainSec < 10) {
			secStr = "0" + (int)remainSec;
		}

		return minStr + " : " + secStr;
	}
}
