using System.IO;
using UnityEngine;
using Xunit;

public class StartUpTests
{
	[Fact]
	public void FirstStartLeavesDataManagerDefaults()
	{
		Host.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "startup-" + System.Guid.NewGuid());
		Application.persistentDataPath = dir;
		Host.RegisterScene("Logos", () =>
		{
			new GameObject("DataManager").AddComponent<DataManager>();
			GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
			gm.FromStart = true;
			new GameObject("SaveAndLoad").AddComponent<SaveAndLoad>();
		});
		Host.LoadScene("Logos");
		for (int i = 0; i < 5; i++) Host.Frame();

		Assert.Empty(Host.Errors);
		Assert.Equal(16, DataManager.instance.inventory_id.Count);
		Assert.All(DataManager.instance.inventory_id, id => Assert.Equal(-1, id));
		Assert.Equal(new[] { true, false, false, false }, DataManager.instance.race_slots_status);
		Assert.Equal(new[] { 1, 1, 1, 1, 0, 0, 0, 0, 0, 0 }, DataManager.instance.upgrade_status);
		Assert.Equal("UnknowUser", DataManager.instance.Player_Name);
		Assert.True(DataManager.instance.FirstTime);
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}
}
