/**
 * @brief 서버 키 정보 (이걸 통해 어떤 서버에 연결할 것인지 체크 함)
 * 모든 서버가 같은 키일 경우 옳바른 서버인지를 체크할 수 없음
 * 예를 들어 Dev Server 밖에 없다면 Top Server, Login Server, Game Server, 
 * World Server를 모두 하나의 키 값 체계를 쓰면서 하나를 잘못 전달받으면
 * 현재 옳바른 서버 정보인지 체크하지 못한 다는 얘기...
 * 그럴 경우를 방지하고자 서버 별 Key를 둘 예정....
 */

public class ServerKey
{
    /// <summary>
    /// The server list is filtered to names containing this text, so changing it changes which
    /// servers the client will use.
    /// </summary>
    public static string serverKey = "IDC_GMonGoogle_01_Front";
}
