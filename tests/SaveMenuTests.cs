/*
 * Drives the save menu through Host commands the way a player would, and checks slot labels, save
 * folders, tips and the chosen world. xUnit builds a new instance for each test, so the
 * constructor gives every test an empty start.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// PlayerPrefs, WorldDetail, World._world and the save folder are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveMenuTests
{
	readonly Host host;

	/// <summary>
	/// The Host is built last, after the folder, the stored prefs and the choice are cleared, so
	/// its components start against that empty state.
	/// </summary>
	public SaveMenuTests()
	{
		if (Directory.Exists(Serialization.saveFolderName))
			Directory.Delete(Serialization.saveFolderName, true);
		PlayerPrefs.DeleteAll();
		WorldDetail.WorldName = null;
		host = new Host();
	}

	void Run(params string[] commands)
	{
		foreach (var command in commands)
			host.Handle(command);
	}

	/// <summary>
	/// Slots are counted 1 to 5 and map to Save0 to Save4.
	/// </summary>
	string Label(Host menu, int slot)
	{
		return menu.Find("Saves/Save" + (slot - 1) + "/Text").GetComponent<Text>().text;
	}

	/// <summary>
	/// Null means the tip is hidden, not that its text is empty.
	/// </summary>
	string Tip()
	{
		return host.Find("Tips").activeSelf ? host.Find("Tips/Text").GetComponent<Text>().text : null;
	}

	[Fact]
	public void OpeningShowsEmptySlotsThenStoredNamesAfterARestart()
	{
		Assert.Equal("Empty", Label(host, 1));
		Run("create", "type beta", "ok", "create", "type alpha", "ok");
		// A second Host stands for a restart. Its labels come from the stored prefs and folders,
		// with names in ordinal order, so "alpha" comes before "beta" even though it was created
		// second.
		var again = new Host();
		Assert.Equal(new[] { "alpha", "beta", "Empty", "Empty", "Empty" }, new[] { Label(again, 1), Label(again, 2), Label(again, 3), Label(again, 4), Label(again, 5) });
	}

	[Fact]
	public void CreatingMakesAFolderRefreshesLabelsAndHidesThePanel()
	{
		Run("create", "type Stone Age", "ok");
		Assert.True(Directory.Exists(Serialization.saveFolderName + "/Stone Age"));
		Assert.Equal("Stone Age", Label(host, 1));
		Assert.False(host.Find("NewWorldInput").activeSelf);
	}

	[Fact]
	public void ReturnHidesThePanelAndLeaveTheMenu()
	{
		Run("create", "return");
		Assert.False(host.Find("NewWorldInput").activeSelf);
		Run("leave");
		Assert.False(host.menu.activeSelf);
	}

	[Fact]
	public void CreatingRefusesAnEmptyNameAndASixthWorld()
	{
		Run("create", "type", "ok");
		Assert.Equal("Please Input Your World Name", Tip());
		Assert.Empty(Serialization.getSaves());
		// Only a to e fit the five slots; "f" is refused and the panel stays open.
		foreach (var name in new[] { "a", "b", "c", "d", "e", "f" })
			Run("create", "type " + name, "ok");
		Assert.Equal(5, Serialization.getSaves().Length);
		Assert.Contains("Saves Item Full", Tip());
		Assert.True(host.Find("NewWorldInput").activeSelf);
	}

	[Fact]
	public void ChoosingSetsTheSlotsWorldAndIgnoresASlotPastTheSaves()
	{
		Run("create", "type a", "ok", "create", "type b", "ok", "choose 2");
		Assert.Equal("b", WorldDetail.WorldName);
		// Only two saves exist, so slot 3 must leave the choice at "b".
		Run("choose 3");
		Assert.Equal("b", WorldDetail.WorldName);
	}

	[Fact]
	public void DeletingRemovesTheChosenWorldAndLeavesNothingChosen()
	{
		Run("create", "type a", "ok", "create", "type b", "ok", "choose 1", "delete");
		Assert.Equal(new[] { "b" }, Serialization.getSaves());
		Assert.Null(WorldDetail.WorldName);
		// Nothing is chosen now, so this delete must remove nothing.
		Run("delete");
		Assert.Equal(new[] { "b" }, Serialization.getSaves());
		// The world left moves up to slot 1; its label and the world chosen there agree.
		Assert.Equal(new[] { "b", "Empty" }, new[] { Label(host, 1), Label(host, 2) });
		Run("choose 1");
		Assert.Equal("b", WorldDetail.WorldName);
	}

	[Fact]
	public void EnteringCreatesAWorldAsksForAChoiceOrLoadsTheGame()
	{
		// With no saves, enter is expected to create one world, choose it and load level 1.
		Assert.Contains("Loading level 1", Capture.Console(() => Run("enter")));
		Assert.Single(Serialization.getSaves());
		Assert.Equal(Serialization.getSaves()[0], WorldDetail.WorldName);
		WorldDetail.WorldName = null;
		// A fresh Host with the choice cleared tests enter when saves exist but none is chosen.
		var again = new Host();
		Assert.DoesNotContain("Loading level", Capture.Console(() => again.Handle("enter")));
		Assert.Equal("Please Select Least One Save Item", again.Find("Tips/Text").GetComponent<Text>().text);
		again.Handle("choose 1");
		Assert.Contains("Loading level 1", Capture.Console(() => again.Handle("enter")));
	}

	[Fact]
	public void ATipHidesTwoSecondsAfterTheFirstOneWasShown()
	{
		// Timeline: the empty-name tip appears at t=0 and the enter tip at t=1. The hide comes at
		// t=2, two seconds after the first tip, not t=3. The "ok" tip shown at t=2 then lasts
		// until t=4.
		Run("create", "type a", "ok", "type", "ok", "wait 1", "enter");
		Assert.Equal("Please Select Least One Save Item", Tip());
		Run("wait 1");
		Assert.Null(Tip());
		Run("ok", "wait 1.9");
		Assert.NotNull(Tip());
		Run("wait 0.1");
		Assert.Null(Tip());
	}
}
