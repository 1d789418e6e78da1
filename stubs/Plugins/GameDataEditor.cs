// Stands in for the Game Data Editor plug-in: src/TimerForHUD.cs only names its namespace, which needs
// one type to exist; nothing of it is called.
namespace GameDataEditor
{
	public static class GDEDataManager { }
}
