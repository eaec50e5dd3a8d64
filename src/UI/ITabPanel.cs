// The game's marker of the panels reached from the main menu tabs (MainPanel, HangarPanel).
public interface ITabPanel
{
}
