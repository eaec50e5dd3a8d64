// The game's result of one played mission, kept by GlobalVariables for the result panel.
public class GameResultData
{
	public bool clear;
	public int grade;
	public MissionType missionType;
	public int missionIdx;
	public string missionName = string.Empty;
	public int prevExp;
	public int gainExp;
	public int prevGhem;
	public int gainGhem;
	public int playGhem;
}
