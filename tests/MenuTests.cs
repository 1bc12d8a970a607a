using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static string Start()
	{
		string dir = Path.Combine(Path.GetTempPath(), "menu-" + System.Guid.NewGuid());
		Scenes.Register(dir);
		Host.LoadScene("Logos");
		Program.Run("frames 130");
		return dir;
	}

	[Fact]
	public void LogosReachesMainUiWithFirstRunButtonsGated()
	{
		Start();
		Assert.Equal("Main UI", Application.loadedLevelName);
		Assert.StartsWith("not interactable", Program.Run("click Main Menu/Store Button"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StoreBuysAndStacksOrShowsMoneyDialog()
	{
		string dir = Start();
		Program.Run("click Store Panel/Store Item 0");
		Assert.True(GameObject.Find("Informations Dialogs/Money") != null);
		DataManager.instance.money = 25;
		Program.Run("click Store Panel/Store Item 0");
		Program.Run("click Store Panel/Store Item 0");
		Assert.Equal(5, DataManager.instance.money);
		Assert.Equal(0, DataManager.instance.inventory_id[0]);
		Assert.Equal(2, DataManager.instance.inventory_id_cant[0]);
		Assert.True(File.Exists(Path.Combine(dir, "Gamedata.dat")));
		Assert.Empty(Host.Errors);
	}
}
