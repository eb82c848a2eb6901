/*
 * Loads one picture puzzle into the scene and decides whether it can be played without the full
 * version. CheckPictures must run first, because it fills the static picture list and finds the
 * text object that SetLevel writes to. SetLevel maps a level number to a picture name and gets
 * that picture's blocks from BlocksLevelXmlReader. It then builds each block into two preview
 * areas and leaves the block count in BlocksSage.howMuch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BlocksLevelBoss
{
	public static int boardCols = 19;
	public static int boardRows = 15;
	public static RandomList<string> pictures;
	public static IList<MetaBlock> tiler = new List<MetaBlock>();
	private static GameObject fullVersionFeatureGo;
	
	internal static void SetLevel(int level)
	{
		tiler.Clear();
		// Level numbers are not bounded, so the modulo wraps them onto the picture list; with a
		// count of 25, level 27 picks index 2.
		string fileName = pictures.ready[level % pictures.Count()];
		tiler = BlocksLevelXmlReader.CheckLevelXml(fileName);
		TilerToPlayScreen();

		if (CurrentPuzzleIsFree ()) {
			fullVersionFeatureGo.GetComponent<TextMesh> ().text = string.Empty;
		} else {
			fullVersionFeatureGo.GetComponent<TextMesh> ().text = Localizator.translate ("#fullVersion");
		}
	}
	
	public static bool CurrentPuzzleIsFree ()
	{
		if (App.FastCheckFullVersion ()) {
			return true;
		}
		int countable = App.app.sage.currentLevel % pictures.Count ();
		// This uses integer division: with a count of 25, 25 / 4 is 6 and 6 * 3 is 18, so indices
		// 0 to 17 are free and the rest need the full version.
		return countable < pictures.Count () / 4 * 3;
	}
	
	private static void TilerToPlayScreen()
	{
		// The counter is reset here and raised once per meta block, so howMuch ends equal to the
		// number of pieces the player must place.
		BlocksSage.howMuch = 0;
		foreach (MetaBlock metaBlock in tiler)
		{
			BlocksSage.howMuch++;
			MetaBlock.BuildFromMeta(metaBlock, "previewBox", true);
			MetaBlock.BuildFromMeta(metaBlock, "titlePuzzlePreview", false);
		}
	}

	public static void CheckPictures ()
	{
		if (BlocksLevelBoss.pictures == null) {
			fullVersionFeatureGo = GameObject.Find ("titleFullVersionText");
			BlocksLevelBoss.pictures = new RandomList<String> ();
			
			BlocksLevelBoss.pictures.Add ("binocle");
			BlocksLevelBoss.pictures.Add ("castle");
			BlocksLevelBoss.pictures.Add ("dog");
			BlocksLevelBoss.pictures.Add ("house");
				
			BlocksLevelBoss.pictures.Add ("duck");
			BlocksLevelBoss.pictures.Add ("giraffe");
			BlocksLevelBoss.pictures.Add ("car");
			BlocksLevelBoss.pictures.Add ("boat");
				
			BlocksLevelBoss.pictures.Add ("flower");
			BlocksLevelBoss.pictures.Add ("helicopter");
			BlocksLevelBoss.pictures.Add ("fish");
			BlocksLevelBoss.pictures.Add ("binocle");
				
			BlocksLevelBoss.pictures.Add ("letterA");
			BlocksLevelBoss.pictures.Add ("rocket");
			BlocksLevelBoss.pictures.Add ("insect");
			BlocksLevelBoss.pictures.Add ("bucket");
				
			BlocksLevelBoss.pictures.Add ("crocodrille");
			BlocksLevelBoss.pictures.Add ("flower2");
			BlocksLevelBoss.pictures.Add ("crab");
			BlocksLevelBoss.pictures.Add ("whale");
				
			BlocksLevelBoss.pictures.Add ("owl");
			BlocksLevelBoss.pictures.Add ("seaHorse");
			BlocksLevelBoss.pictures.Add ("frog");
			BlocksLevelBoss.pictures.Add ("butterfly");
				
			BlocksLevelBoss.pictures.Add ("turkey");
		}
	}
}
