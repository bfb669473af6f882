/// <summary>
/// One mail as the letter window lists it: text, sender, the rewards it carries and whether they
/// were taken (isReceived > 0).
/// </summary>
public class NetLetterInfo
{
    public string objID = string.Empty;
    public string title = string.Empty;
    public string content = string.Empty;
    public string sender = string.Empty;
    public int battleTicket = 0;
    public int coin = 0;
    public int cash = 0;
    public int playerExp = 0;
    public int heroIdx = 0;
    public string sendData = string.Empty;
    public string receiveDate = string.Empty;
    public int isReceived = 0;
}
